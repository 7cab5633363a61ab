/*
 * Runs a Windows Forms support utility: once the user passes an admin check and a login, it offers
 * database and installation repair actions chosen for the user's privilege level and the current
 * connection. Loading the form checks for admin rights, shows a login dialog and then a connection
 * dialog. That builds the main connection, the optional shared connection and the SupportTools
 * object that writes to the output box. The action list is built from the connection's state and
 * filtered by user level, and the Run button sends the chosen action to SupportTools or to a
 * dialog. New Connection tears all of this down and rebuilds it without asking for a new login.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GarroNia
{
  public class MainForm : SupportForm
  {
    /// <summary>
    /// Special user level that only resets the last connection date. MainForm_Load runs that reset
    /// straight after login and closes the form. It is also the only level that gets the shared
    /// connection auto-detected in SetupConnnections. Because it is 100 or more, the filter in
    /// InitSupportActions shows it only the actions tagged exactly 999.
    /// </summary>
    public const int RESET_LEVEL = 999;

    /// <summary>
    /// Every action that applies to the current connection, before filtering by user level.
    /// InitSupportActions rebuilds it for each connection, and the combo box holds the subset that
    /// passes the filter.
    /// </summary>
    private readonly List<SupportActionItem> _supportActions = new List<SupportActionItem>();
    /// <summary>
    /// Set on each path that closes the form without letting the user work in it: no admin rights,
    /// failed login, or reset level. MainForm_Closing then skips the exit poll.
    /// </summary>
    private bool _skipExitPoll;
    private SupportTools _supportTools;
    /// <summary>
    /// Level from the LoginForm. It decides which actions are listed and whether the database tool
    /// button is shown.
    /// </summary>
    private int _userLevel;
    private DBConnection _connection;
    /// <summary>
    /// Connection chosen in the connection dialog alongside the main one. It can be null, for
    /// example after New Connection when the dialog is cancelled. Code that uses it checks for
    /// null, except ResetLastModifiedDate, which receives it as it is.
    /// </summary>
    private DBConnection _sharedConnection;
    private Button _dbTool;
    private TextBox _outputTB;
    private ComboBox _actionsCombo;
    private Label _lblActionDescription;
    private Button _btnRun;
    private Button _btnClose;
    private Button _btnLogOut;

    public MainForm()
    {
      // The form starts with Opacity 0, so it stays invisible until DoLogin succeeds.
      InitializeComponent();
    }

    /// <summary>
    /// Imported from shell32 by ordinal. MainForm_Load uses it to refuse to start unless the
    /// current user is an administrator.
    /// </summary>
    [DllImport("shell32.dll", EntryPoint = "#680", CharSet = CharSet.Unicode)]
    public static extern bool IsUserAnAdmin();

    /// <summary>
    /// Layout puts the combo, Run and tool buttons in a top row, the description label under them,
    /// and the read-only output box filling the middle. Run and the tool button start disabled, and
    /// the form starts fully transparent with Run as the accept button and Close as the cancel
    /// button.
    /// </summary>
    private void InitializeComponent()
    {
      _dbTool = new Button();
      _outputTB = new TextBox();
      _btnRun = new Button();
      _actionsCombo = new ComboBox();
      _lblActionDescription = new Label();
      _btnClose = new Button();
      _btnLogOut = new Button();
      SuspendLayout();
      // 
      // _dbTool
      // 
      _dbTool.Anchor = ( ( AnchorStyles ) ( AnchorStyles.Top | AnchorStyles.Right ) );
      _dbTool.Enabled = false;
      _dbTool.FlatStyle = FlatStyle.System;
      _dbTool.Location = new Point( 456, 8 );
      _dbTool.Name = "_dbTool";
      _dbTool.Size = new Size( 128, 23 );
      _dbTool.TabIndex = 2;
      _dbTool.Text = "Database Tool...";
      _dbTool.Click += _dbTool_Click;
      // 
      // _outputTB
      // 
      _outputTB.AcceptsReturn = true;
      _outputTB.Anchor = ( ( AnchorStyles ) ( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                                                 | AnchorStyles.Left )
                                               | AnchorStyles.Right ) ) );
      _outputTB.Location = new Point( 8, 108 );
      _outputTB.MaxLength = 131072;
      _outputTB.Multiline = true;
      _outputTB.Name = "_outputTB";
      _outputTB.ReadOnly = true;
      _outputTB.ScrollBars = ScrollBars.Both;
      _outputTB.Size = new Size( 576, 264 );
      _outputTB.TabIndex = 4;
      // 
      // _btnRun
      // 
      _btnRun.Anchor = ( ( AnchorStyles ) ( AnchorStyles.Top | AnchorStyles.Right ) );
      _btnRun.Enabled = false;
      _btnRun.FlatStyle = FlatStyle.System;
      _btnRun.Location = new Point( 264, 8 );
      _btnRun.Name = "_btnRun";
      _btnRun.Size = new Size( 75, 23 );
      _btnRun.TabIndex = 1;
      _btnRun.Text = "Run";
      _btnRun.Click += _btnRun_Click;
      // 
      // _actionsCombo
      // 
      _actionsCombo.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Top | AnchorStyles.Left )
                                                  | AnchorStyles.Right ) );
      _actionsCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      _actionsCombo.Location = new Point( 8, 10 );
      _actionsCombo.MaxDropDownItems = 20;
      _actionsCombo.Name = "_actionsCombo";
      _actionsCombo.Size = new Size( 248, 21 );
      _actionsCombo.Sorted = true;
      _actionsCombo.TabIndex = 0;
      _actionsCombo.SelectedIndexChanged += _actionsCombo_SelectedIndexChanged;
      // 
      // _lblActionDescription
      // 
      _lblActionDescription.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Top | AnchorStyles.Left )
                                                          | AnchorStyles.Right ) );
      _lblActionDescription.BorderStyle = BorderStyle.FixedSingle;
      _lblActionDescription.FlatStyle = FlatStyle.System;
      _lblActionDescription.Location = new Point( 8, 36 );
      _lblActionDescription.Name = "_lblActionDescription";
      _lblActionDescription.Size = new Size( 576, 68 );
      _lblActionDescription.TabIndex = 3;
      // 
      // _btnClose
      // 
      _btnClose.Anchor = ( ( AnchorStyles ) ( AnchorStyles.Bottom | AnchorStyles.Right ) );
      _btnClose.DialogResult = DialogResult.Cancel;
      _btnClose.FlatStyle = FlatStyle.System;
      _btnClose.Location = new Point( 508, 376 );
      _btnClose.Name = "_btnClose";
      _btnClose.Size = new Size( 76, 23 );
      _btnClose.TabIndex = 5;
      _btnClose.Text = "Close";
      _btnClose.Click += _btnClose_Click;
      // 
      // _btnLogOut
      // 
      _btnLogOut.Anchor = ( ( AnchorStyles ) ( AnchorStyles.Bottom | AnchorStyles.Right ) );
      _btnLogOut.DialogResult = DialogResult.Cancel;
      _btnLogOut.FlatStyle = FlatStyle.System;
      _btnLogOut.Location = new Point( 402, 376 );
      _btnLogOut.Name = "_btnLogOut";
      _btnLogOut.Size = new Size( 100, 23 );
      _btnLogOut.TabIndex = 6;
      _btnLogOut.Text = "New Connection";
      _btnLogOut.Click += _btnLogOut_Click;
      // 
      // MainForm
      // 
      AcceptButton = _btnRun;
      AutoScaleBaseSize = new Size( 5, 13 );
      CancelButton = _btnClose;
      ClientSize = new Size( 592, 402 );
      Controls.Add( _btnLogOut );
      Controls.Add( _btnClose );
      Controls.Add( _outputTB );
      Controls.Add( _dbTool );
      Controls.Add( _lblActionDescription );
      Controls.Add( _actionsCombo );
      Controls.Add( _btnRun );
      MinimumSize = new Size( 600, 400 );
      Name = "MainForm";
      Opacity = 0;
      StartPosition = FormStartPosition.CenterScreen;
      Text = "GarroNia";
      Load += MainForm_Load;
      Closing += MainForm_Closing;
      ResumeLayout( false );
      PerformLayout();
    }

    /// <summary>
    ///    The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main()
    {
      // Application.Run returns when MainForm closes, which can happen from inside Load before the
      // form is ever seen.
      Application.Run( new MainForm() );
    }

    /// <summary>
    /// Load decides whether the form is used at all. After a successful login, a reset-level user
    /// gets the reset, a message box with the output text, and a close without the exit poll. Any
    /// other user gets the form title showing the executable's last-write date.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
      // Without admin rights no login is attempted; the form closes without showing the exit
      // poll, as for a failed login.
      if(!IsUserAnAdmin())
      {
        string message = "You will need Admin rights in order to run the utility.";
        // When the OS major version is 6, the message adds the UAC and reboot steps to the
        // admin-rights requirement.
        if(Environment.OSVersion.Version.Major == 6)
        {
          message = "You will need to have Admin rights, turn off UAC and reboot in order to run the utility.";
        }
        MessageBox.Show( message );
        _skipExitPoll = true;
        Close();
      }
      else if(DoLogin())
      {
          // The title shows the executable's last write time, formatted as day, full month name
          // and year.
          var path = new FileInfo(Application.ExecutablePath);
          Text = string.Format("GarroNia: {0}",
                                    path.LastWriteTime.ToString("dd MMMM yyyy"));
        
        if(_userLevel == RESET_LEVEL)
        {
            _skipExitPoll = true;
            // The reset runs through SupportTools, which writes to _outputTB, so the message box
            // that follows shows whatever that call wrote.
            _supportTools.ResetLastConnectionDate();
            MessageBox.Show(this, _outputTB.Text);
            Close();
        }
      }
      else
      {
        // Failed login
        _skipExitPoll = true;
        // Closing here also triggers MainForm_Closing, so the flag must be set before Close to
        // keep the exit poll from appearing.
        Close();
      }
    }

    /// <summary>
    /// Shows the login dialog and, on OK, records the level, builds the connections and action
    /// list, and makes the form visible. Returns false on any other dialog result, and the caller
    /// then closes the form.
    /// </summary>
    private bool DoLogin()
    {
      using(var lf = new LoginForm())
      {
        if(lf.ShowDialog() == DialogResult.OK)
        {
          _userLevel = lf.UserLevel;
          SetupConnnections();
          // The database tool button is shown only for levels above 0 that are not the reset
          // level. Whether it is enabled depends separately on the connection being valid.
          _dbTool.Visible = _userLevel > 0 && _userLevel != RESET_LEVEL;
          // Brings the form out of the transparent state set in InitializeComponent. Opacity is a
          // fraction, so any value of 1 or more gives a fully opaque form.
          Opacity = 100;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Shows the connection dialog and fills _connection and _sharedConnection from it. It then
    /// creates SupportTools on the main connection and rebuilds the actions. It is called at login
    /// and again by New Connection, so everything it creates replaces the previous set.
    /// </summary>
    private void SetupConnnections()
    {
      using (var dbc = new DBConn())
      {
        if (_userLevel == RESET_LEVEL)
        {
          // For the reset level, the dialog is switched to shared mode and asked to detect the
          // connection before it is shown.
          dbc.SetShared();
          dbc.AutoDetect();          
        }
        if (dbc.ShowDialog() == DialogResult.OK)
        {
          _connection = dbc.Connection;
          _sharedConnection = dbc.SharedConnection;
        }
        else
        {
          // On cancel, a connection is still built, from the dialog's Product when there is one,
          // so that InitSupportActions can read IsValid. The shared connection is left as it was.
          _connection = dbc.Product == null ? new DBConnection() : new DBConnection(dbc.Product);
        }
      }
      _supportTools = new SupportTools(_outputTB, _connection);
      InitSupportActions();
      // The tool button is enabled only for a valid connection, so an invalid one leaves just the
      // offline actions usable.
      _dbTool.Enabled = _connection.IsValid;
    }

    /// <summary>
    /// Unless an early-exit path set _skipExitPoll, closing first shows the exit poll. A Cancel
    /// result there keeps the form open.
    /// </summary>
    private void MainForm_Closing(object sender, CancelEventArgs e)
    {
      if (!_skipExitPoll)
      {
        using (var ep = new ExitPoll())
        {
          if (ep.ShowDialog(this) == DialogResult.Cancel)
          {
            e.Cancel = true;
          }
        }
      }
    }

    private void _dbTool_Click(object sender, EventArgs e)
    {
      // The tool dialog gets the same connection and SupportTools that the Run actions use.
      var t = new DBTool(_connection, _supportTools);
      t.ShowDialog( this );
    }

    /// <summary>
    /// A selection shows the action's description and enables Run. A cleared selection (index -1)
    /// changes nothing, so callers that empty the list disable Run themselves.
    /// </summary>
    private void _actionsCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      if( _actionsCombo.SelectedIndex >= 0 )
      {
        _lblActionDescription.Text = ( ( SupportActionItem )_actionsCombo.SelectedItem ).Description;
        _btnRun.Enabled = true;
      }
    }

    /// <summary>
    /// Runs the selected action while showing a wait cursor. Database attach, detach and drop
    /// actions first ask for the server and database in VerifyAlterDatabase, and file-based actions
    /// ask for paths. A cancel at any prompt skips the action, and the cursor is reset at the end.
    /// </summary>
    private void _btnRun_Click(object sender, EventArgs e)
    {
      // The program files folder is used as the starting folder for file browsing, or null if it
      // does not exist.
      string agdDir = Misc.GetProgramFilesPath();
      if (!Directory.Exists(agdDir))
      {
        agdDir = null;
      }
      Cursor.Current = Cursors.WaitCursor;
      string servername, dbname, fileName;
      switch(( (SupportActionItem)_actionsCombo.SelectedItem ).Type)
      {
        case SupportActionItem.SupportActionType.AttachDatabase:
          {
            if (VerifyAlterDatabase("Attach Database", out servername, out dbname, true))
            {
              // The two-file attach needs both the data file and the log file. Cancelling either
              // prompt attaches nothing.
              if (Misc.GetFileName(this, agdDir, "Please browse to the location of your original database file", ".mdf", out fileName))
              {
                string logFileName;
                if (Misc.GetFileName(this, agdDir, "Please browse to the location of your original database log file", ".ldf", out logFileName))
                {
                  _supportTools.AttachDatabase(fileName, logFileName, servername, dbname);
                }
              }
            }
          }
          break;
        case SupportActionItem.SupportActionType.AttachSingleFileDatabase:
          {
            if (VerifyAlterDatabase("Attach Database", out servername, out dbname, true))
            {
              if (Misc.GetFileName(this, agdDir, "Please browse to the location of your original database file", ".mdf", out fileName))
              {
                _supportTools.AttachSingleFileDatabase(fileName, servername, dbname);
              }
            }
          }
          break;
        case SupportActionItem.SupportActionType.ChangeKeyCode:
          _supportTools.ChangeKeyCode(this);
          break;
        case SupportActionItem.SupportActionType.ClearLocks:
          _supportTools.ClearLocks();
          break;
        case SupportActionItem.SupportActionType.RepairNullInvItems:
          _supportTools.RepairNullInvItems();
          break;
        case SupportActionItem.SupportActionType.DetachDatabase:
          {
            if (VerifyAlterDatabase("Detach Database", out servername, out dbname, true))
            {
              _supportTools.DetachDatabase(servername, dbname);
            }
          }
          break;
        case SupportActionItem.SupportActionType.DropDatabase:
          {
            if (VerifyAlterDatabase("Drop Database", out servername, out dbname, true))
            {
              _supportTools.DropDatabase(servername, dbname);
            }
          }
          break;
        case SupportActionItem.SupportActionType.DatabaseList:
          {
            // Listing databases needs only the server name, so showDB is false and the returned
            // database name is ignored.
            if (VerifyAlterDatabase(string.Empty, out servername, out dbname, false))
            {
              _supportTools.GetDBList(servername);
            }
          }
          break;
        case SupportActionItem.SupportActionType.EstimateToDT:
          _supportTools.EstimateToDT();
          break;
        case SupportActionItem.SupportActionType.ExportTable:
          _supportTools.ExportTable(this);
          break;
        case SupportActionItem.SupportActionType.ResetXactContents:
          _supportTools.ResetXactContents();
          break;
        case SupportActionItem.SupportActionType.FileValidator:
          _supportTools.FileValidator(this);
          break;
        case SupportActionItem.SupportActionType.ForcedXactNetConnect:
          {
            // The forced connect starts from the "core" subfolder of the connection's Software
            // path.
            var startPath = Path.Combine( _connection.Software, "core" );
            _supportTools.ForcedXactNetConnect( startPath );
          }
          break;
        case SupportActionItem.SupportActionType.ImportTable:
          _supportTools.ImportTable( this );
          break;
        case SupportActionItem.SupportActionType.InboxCleanup:
          _supportTools.InboxCleanup();
          break;
        case SupportActionItem.SupportActionType.DualLicenseProfile:
          _supportTools.FixDualLicenseProfile();
          break;
        case SupportActionItem.SupportActionType.RedirectSQLExpressInstall:
          string baseBatchFile, newInstallLocation;
          if (Misc.GetFileName(this, null, "Select the base batch file for installing MSDE/SQL Express", ".bat", out baseBatchFile))
          {
            if (Misc.GetDirName(this, null, "Select new location in which to install SQL Express", out newInstallLocation))
            {
              _supportTools.RedirectSQLExpressInstall(baseBatchFile, newInstallLocation);
            }
          }
          break;
        case SupportActionItem.SupportActionType.RestartMSDEService:
          // The tool button is disabled before the service restart. ReinitializeConnections turns
          // it back on only if the connection is valid after the restart. The action list is not
          // rebuilt.
          _dbTool.Enabled = false;
          _supportTools.RestartMSDEService();
          ReinitializeConnections();
          break;
        case SupportActionItem.SupportActionType.RestartSQLExpressService:
          {
            _dbTool.Enabled = false;
            _supportTools.RestartSqlExpressService();
            ReinitializeConnections();
          }
          break;
        case SupportActionItem.SupportActionType.SwitchToXAProd:
          _supportTools.SwitchToXAProd();
          break;
        case SupportActionItem.SupportActionType.SwitchToXATest:
          _supportTools.SwitchToXATest();
          break;
        case SupportActionItem.SupportActionType.UninstallUtility:
          RunUninstallUtility();
          break;
        case SupportActionItem.SupportActionType.OutboxCleanup:
          _supportTools.OutboxCleanup();
          break;
        case SupportActionItem.SupportActionType.DeleteAllSmartObjects:
          _supportTools.DeleteAllSmartObjects();
          break;
        case SupportActionItem.SupportActionType.DeleteSelectEstimates:
          _supportTools.DeleteSelectEstimates(this);
          break;
        case SupportActionItem.SupportActionType.DeleteSharedPLS:
          _supportTools.DeleteSharedPLs();
          break;
        case SupportActionItem.SupportActionType.ResetDatabasePassword:
          {
            // Resetting the password needs only the server name from the verify dialog.
            if (VerifyAlterDatabase(string.Empty, out servername, out dbname, false))
            {
              _supportTools.ResetDBPassword(servername);
            }
          }
          break;
        case SupportActionItem.SupportActionType.ResetSecurity:
          _supportTools.ResetSecurity();
          break;
        case SupportActionItem.SupportActionType.ResetLastModifiedDate:
          // This passes the shared connection. InitSupportActions lists this action only when that
          // connection is non-null and valid.
          _supportTools.ResetLastModifiedDate(_sharedConnection, this);
          break;
        case SupportActionItem.SupportActionType.ResetLastConnectionDate:
          {
            _supportTools.ResetLastConnectionDate();
            // The cursor is set back before the message box because Close ends this handler's
            // normal flow. The close still passes through MainForm_Closing and the exit-poll
            // check.
            Cursor.Current = Cursors.Default;
            MessageBox.Show(this, "Reset Complete");
            Close();
          }
          break;
        case SupportActionItem.SupportActionType.TroubleshootConnectionPing:
          {
            _supportTools.TroubleshootConnectionPing();
          }
          break;
        case SupportActionItem.SupportActionType.TroubleshootConnectionTraceRT:
          {
            _supportTools.TroubleshootConnectionTraceRT();
          }
          break;
        case SupportActionItem.SupportActionType.DisplayInstallInfo:
          _supportTools.GetInstallationInfo();
          break;
      }
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// Re-initializes both connections in place after a service restart, skipping either one that
    /// is null. It only ever enables the tool button; disabling it is left to the caller.
    /// </summary>
    private void ReinitializeConnections()
    {
      if( _connection != null )
      {
        _connection.ReInit();
        if( _connection.IsValid )
        {
          _dbTool.Enabled = true;
        }
      }
      if( _sharedConnection != null )
      {
        _sharedConnection.ReInit();
      }
    }

    /// <summary>
    /// Shows the verify dialog and passes back the server and database on OK. On any other result
    /// the outputs are set to empty strings, because out parameters must be assigned, and false
    /// tells the caller to skip the action.
    /// </summary>
    private bool VerifyAlterDatabase( string actionDesc, out string serverName, out string dbName, bool showDB )
    {
      using( var vf = new VerifyForm() )
      {
        vf.Initialize( showDB, actionDesc );
        if( vf.ShowDialog( this ) == DialogResult.OK )
        {
          serverName = vf.ServerName;
          dbName = vf.DBName;
          return true;
        }
        serverName = dbName = "";
        return false;
      }
    }

    private void _btnClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Builds the action list in three cases: valid shared connection, valid non-shared connection,
    /// and invalid connection. Service restart and network troubleshooting actions are added in
    /// every case. Each item carries a privilege level, and the combo is then filled only with the
    /// items that pass the user-level filter.
    /// </summary>
    void InitSupportActions()
    {
      // Cleared first because this runs again on each new connection.
      _supportActions.Clear();

      if( _connection.IsValid )
      {
        // This item is always in the array
        if( _connection.IsShared )
        {
          _supportActions.Add( new SupportActionItem( "Clear Locks", 
                                                    "Clear Locks - Will remove all locks from the shared locks table.", 
                                                    SupportActionItem.SupportActionType.ClearLocks, 
                                                    0 ) );
          _supportActions.Add( new SupportActionItem(
                                              "Display Installation Information",
                                              "Display Installation Information - Displays Product Key Code, XactNet Address, and current IP Address and Port for XactNet connection.",
                                              SupportActionItem.SupportActionType.DisplayInstallInfo,
                                              0 ) );
          _supportActions.Add( new SupportActionItem(
                                              "Fix Multiple Version Install Profile",
                                              "Fix Multiple Version Install Profile - Fixes authorized profile not available on Multiple Version Install",
                                              SupportActionItem.SupportActionType.DualLicenseProfile, 0 ) );
          _supportActions.Add( new SupportActionItem( "Reset Last Connection Date",
                                                    "Reset Last Connection Date - Reset the last connection date recorded by Ixrerio to today's date.",
                                                    SupportActionItem.SupportActionType.ResetLastConnectionDate,
                                                    RESET_LEVEL ) );          
          _supportActions.Add( new SupportActionItem( "Change Key Code", 
                                                    "Change Key Code - Change installed key code.", 
                                                    SupportActionItem.SupportActionType.ChangeKeyCode, 
                                                    1 ) );
          _supportActions.Add( new SupportActionItem( "Switch to XA Prod",
                                                    "Switch to XA Prod - Clear registration info and point to XA Prod",
                                                    SupportActionItem.SupportActionType.SwitchToXAProd,
                                                    1 ) );
          _supportActions.Add(new SupportActionItem("Switch to XA Test",
                                                   "Switch to XA Test - Clear registration info and point to XA Test",
                                                   SupportActionItem.SupportActionType.SwitchToXATest,
                                                   1));
          
        }
        else
        {
          _supportActions.Add( new SupportActionItem( "Reset User Settings", 
                                                    "Reset User Settings - Reset user table so Jalterel will regenerate the standard settings for each user.  In 25.1 and later only the installed users will be reset.  To reset all users in 25.1 and later, run the command twice.", 
                                                    SupportActionItem.SupportActionType.ResetSecurity, 
                                                    1 ) );
          // The datetime conflict reset needs a valid shared connection, so it is listed only when
          // one exists.
          if( _sharedConnection != null && _sharedConnection.IsValid )
          {
            _supportActions.Add( new SupportActionItem( "Reset System Datetime Conflict", 
                                                      "Reset System Datetime Conflict - Reset the last modified date recorded by Ixrerio, the date may go out of sync when the user changes the computer system date/time. Make sure the user's system date/time is correct before resetting.", 
                                                      SupportActionItem.SupportActionType.ResetLastModifiedDate, 
                                                      1 ) );
          }
          _supportActions.Add( new SupportActionItem( "Clear Locks", 
                                                    "Clear Locks - Will remove all estimate locks from the locks table when a workstation doesn't release control of an estimate. To be used normally when a user tries to open an estimate, but receives a message that his/her username is already using that estimate and will only let them open it as a read only version.", 
                                                    SupportActionItem.SupportActionType.ClearLocks, 
                                                    0 ) );
          _supportActions.Add( new SupportActionItem( "Repair All Null Inventory Items", 
                                                    "Repair All Null Inventory Items - Will replace null descriptions with empty string and remove items with ID of 0.", 
                                                    SupportActionItem.SupportActionType.RepairNullInvItems, 
                                                    0 ) );

          _supportActions.Add( new SupportActionItem( "Reset XactContents", 
                                                    "Reset XactContents - Resets all XactContents data that may be causing a user to not receive the XactContents weekly update.", 
                                                    SupportActionItem.SupportActionType.ResetXactContents, 
                                                    0 ) );
          _supportActions.Add( new SupportActionItem( "Delete All Smart Objects", 
                                                    "Delete All SmartObjects - Use to delete all smart objects and their associated files from the database.", 
                                                    SupportActionItem.SupportActionType.DeleteAllSmartObjects, 
                                                    0 ) );
          _supportActions.Add( new SupportActionItem( "Delete Select Estimates", 
                                                    "Delete Select Estimates - Will open a list of estimates and delete the selected estimate records from the database.", 
                                                    SupportActionItem.SupportActionType.DeleteSelectEstimates, 
                                                    0 ) );
          // Shared price list deletion is offered only when the connection's Is25 flag is false.
          if( !_connection.Is25 )
          {
            _supportActions.Add( new SupportActionItem( "Delete Shared Price Lists", 
                                                      "Delete Shared Price Lists - Use to delete all shared price list smart objects and their associated outbox records from the database.", 
                                                      SupportActionItem.SupportActionType.DeleteSharedPLS, 
                                                      0 ) );
          }
          _supportActions.Add( new SupportActionItem( "File Validator", 
                                                    "File Validator - provides comparison of baseline to a directory.  Used to determine if all binaries are the correct version.", 
                                                    SupportActionItem.SupportActionType.FileValidator, 
                                                    0 ) );
          _supportActions.Add( new SupportActionItem( "Forced XactNet Connect", 
                                                    "Forced XactNet Connect - Forces a connection to XactNet through Jalterel.", 
                                                    SupportActionItem.SupportActionType.ForcedXactNetConnect, 
                                                    0 ) );
          _supportActions.Add( new SupportActionItem( "Inbox Cleanup", 
                                                    "Inbox Cleanup - Use to clean up the Inbox directory and/or data tables.", 
                                                    SupportActionItem.SupportActionType.InboxCleanup, 
                                                    0 ) );
          _supportActions.Add( new SupportActionItem( "Outbox Cleanup", 
                                                    "Outbox Cleanup - Use to clean up the Outbox directory and/or data tables.", 
                                                    SupportActionItem.SupportActionType.OutboxCleanup, 
                                                    0 ) );
        }
        // Export and import are added for any valid connection, shared or not.
        _supportActions.Add( new SupportActionItem( "Export Table", 
                                                  "Export Table - Will export table information from the database into a .tbl file.", 
                                                  SupportActionItem.SupportActionType.ExportTable, 
                                                  1 ) );
        _supportActions.Add( new SupportActionItem( "Import Table", 
                                                  "Import Table - Will import a .tbl file into the database.  The name of the table in the .tbl file must match the name of a table in the database or the action will do nothing.", 
                                                  SupportActionItem.SupportActionType.ImportTable, 
                                                  0 ) );
      }
      else
      {
        // With no valid connection, only the actions that work on database files, installs or
        // servers directly are offered.
        _supportActions.Add( new SupportActionItem( "Attach Database", 
                                                  "Attach Database - Allows a local machine that still has their original database to be reattached to the program after a reinstall or such.", 
                                                  SupportActionItem.SupportActionType.AttachDatabase, 
                                                  0 ) );
        _supportActions.Add( new SupportActionItem( "Attach Single File Database", 
                                                  "Attach Single File Database - Allows a local machine that still has their original database to be reattached to the program after a reinstall or such.  Will generate a fresh database log file.", 
                                                  SupportActionItem.SupportActionType.AttachSingleFileDatabase, 
                                                  1 ) );
        _supportActions.Add( new SupportActionItem( "Reset Database Password", 
                                                  "Resets the database password.", 
                                                  SupportActionItem.SupportActionType.ResetDatabasePassword, 
                                                  1 ) );
        _supportActions.Add( new SupportActionItem( "Detach Database", 
                                                  "Detach Database - Will detach the current database file from the database.  Useful when data needs to be preserved through a reinstall.", 
                                                  SupportActionItem.SupportActionType.DetachDatabase, 
                                                  1 ) );
        _supportActions.Add( new SupportActionItem( "Drop Database", 
                                                  "Drop Database - Will delete the entire database used by the program.  No data will remain after this action is taken.", 
                                                  SupportActionItem.SupportActionType.DropDatabase, 
                                                  1 ) );
        _supportActions.Add( new SupportActionItem( "Database List", 
                                                  "Database List - Displays of list of databases on the specified instance.", 
                                                  SupportActionItem.SupportActionType.DatabaseList, 
                                                  0 ) );
        _supportActions.Add( new SupportActionItem( "Estimate To Data Transfer", 
                                                  "Estimate To Data Transfer - Will copy all existing estimates in specified location to a new location in a data-transferable format.", 
                                                  SupportActionItem.SupportActionType.EstimateToDT, 
                                                  0 ) );
        _supportActions.Add( new SupportActionItem( "Redirect SQL Express Install", 
                                                  "Redirect SQL Express Install - Will allow you to select another drive on which to install SQL Express.  Use when there is not enough room on the main hard disk, etc.", 
                                                  SupportActionItem.SupportActionType.RedirectSQLExpressInstall, 
                                                  0 ) );
        _supportActions.Add( new SupportActionItem( "Run Uninstall Utility", 
                                                  "Run Uninstall Utility - Used to uninstall when the standard uninstall becomes ineffective.  USE WITH CAUTION!  This will remove all Jalterel data from all installs listed on the Uninstall Utility form.", 
                                                  SupportActionItem.SupportActionType.UninstallUtility, 
                                                  0 ) );
      }
      _supportActions.Add( new SupportActionItem( "Restart MSDE Service", 
                                                "Restart MSDE Service - Used to stop and start the MSDE SQL service.", 
                                                SupportActionItem.SupportActionType.RestartMSDEService, 
                                                0 ) );
      _supportActions.Add(new SupportActionItem("Restart SQL Express Service",
                                                "Restart SQL Express Service - Used to stop and start the Fendanex instance of the SQL Express server Windows service.",
                                                SupportActionItem.SupportActionType.RestartSQLExpressService,
                                                0));
      _supportActions.Add( new SupportActionItem( "Ping comm1.example", 
                                                "Troubleshoot XactNet Connection - Run command: Ping comm1.example -l 1440 -n 10", 
                                                SupportActionItem.SupportActionType.TroubleshootConnectionPing, 
                                                0 ) );
      _supportActions.Add( new SupportActionItem( "Tracert comm1.example", 
                                                "Troubleshoot XactNet Connection - Run command: Tracert comm1.example", 
                                                SupportActionItem.SupportActionType.TroubleshootConnectionTraceRT, 
                                                0 ) );

      // The combo is sorted, so items appear in text order, not in the order they were added.
      // BeginUpdate and EndUpdate group the refill into one redraw.
      _actionsCombo.BeginUpdate();
      _actionsCombo.Items.Clear();
      foreach( var sai in _supportActions )
      {
        // Below 100, the levels are cumulative. For example, level 1 sees the items tagged 0 and
        // 1, and level 0 sees only the items tagged 0. At 100 or more, only exact matches are
        // listed, so level 999 sees just Reset Last Connection Date, which exists only on a valid
        // shared connection.
        if( _userLevel < 100 )
        {
          // Add all actions at or below the given userlevel
          if( sai.PrivilegeLevel <= _userLevel )
          {
            _actionsCombo.Items.Add( sai );
          }
        }
        else
        {
          // Only given actions if at that level
          if( sai.PrivilegeLevel == _userLevel )
          {
            _actionsCombo.Items.Add( sai );
          }
        }
      }
      _actionsCombo.EndUpdate();
    }

    /// <summary>
    /// Shows the uninstall dialog modally and disposes it afterwards.
    /// </summary>
    private void RunUninstallUtility()
    {
      using( var uf = new UtilForm() )
      {
        uf.ShowDialog( this );
      }
    }

    /// <summary>
    /// Resets the UI and disposes both connections, then runs the connection dialog again with the
    /// same user level. No new login is asked for. If that dialog is cancelled, _sharedConnection
    /// stays null, so actions that need it are not listed.
    /// </summary>
    private void _btnLogOut_Click(object sender, EventArgs e)
    {
      _actionsCombo.Items.Clear();
      // Emptying the combo does not disable Run, because the selection handler ignores index -1.
      // Run is therefore disabled here directly.
      _btnRun.Enabled = false;
      _dbTool.Enabled = false;
      _lblActionDescription.Text = string.Empty;
      _supportTools = null;
      _supportActions.Clear();
      if (_connection != null)
      {
        _connection.Dispose();
        _connection = null;        
      }
      if (_sharedConnection != null)
      {
        _sharedConnection.Dispose();
        _sharedConnection = null;
      }
      // This rebuilds _supportTools and the action list. Until it returns, the null _supportTools
      // would break any action run.
      SetupConnnections();
    }
  }
}
