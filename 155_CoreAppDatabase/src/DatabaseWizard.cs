/*
 * Runs a modal, step-by-step setup of the database behind a TableManagerCollection. The steps
 * connect, restore, drop and create tables, decide whether existing data is cleared or kept, then
 * load, export and back up. Initialize must be called before ShowIfNeeded, because it stores the
 * collection, paths and options and makes the first connection. The DoStepN methods form a chain:
 * each step runs its work and passes control onward, and any failure falls back to DoStep1, which
 * re-enables the database buttons. The InitStepN methods only set button states. StepsEnum decides
 * which steps are skipped, the string flags in the setup values decide whether each operation
 * runs, and a Reset/Use choice can be saved to the settings XML so it is not asked again.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Sys;
using Core.UI;
using Core.Interface.IDatabase;

namespace Core.App.Database
{
    public class DatabaseWizard : FormBase
    {
        /// <summary>
        /// Captions for the shared _buttonReset. _buttonReset_Click compares the button's current
        /// Text against the abort and export captions to decide what a click means, so the three
        /// texts must stay distinct.
        /// </summary>
        private readonly string _textReset = RS.CDB_UI_RESET;
        private readonly string _textAbort = RS.CDB_UI_ABORT;
        private readonly string _textExport = RS.CDB_UI_EXPORT;
        /// <summary>
        /// Each span is measured around its collection call from just before to just after it,
        /// including failed runs. A skipped operation leaves its span at the default zero, and
        /// table creation is never timed.
        /// </summary>
        public TimeSpan DropTimeSpan
        {
            get {return(_spanDrop);}
        }
        public TimeSpan ClearTimeSpan
        {
            get {return(_spanClear);}
        }
        public TimeSpan ExportTimeSpan
        {
            get {return(_spanExport);}
        }
        public TimeSpan LoadTimeSpan
        {
            get {return(_spanLoad);}
        }
        public TimeSpan BackupTimeSpan
        {
            get {return(_spanBackup);}
        }
        public TimeSpan RestoreTimeSpan
        {
            get {return(_spanRestore);}
        }
        /// <summary>
        /// Copied from the last DatabaseConnect used by DoChange, so it reflects only the most
        /// recent connection attempt.
        /// </summary>
        public bool RestoredDatabase
        {
            get {return(_restoredDatabase);}
        }
        /// <summary>
        /// Only Typical is tested: DoChange tells DatabaseConnect whether the setup type is
        /// Typical, so Network and Workstation behave the same here.
        /// </summary>
        public enum SetupTypeEnum
        {
            Typical     = 0,
            Network     = 1,
            Workstation = 2,
        }
        /// <summary>
        /// CreateOnly runs restore, drop, create and the existing-data check, then skips load,
        /// export and backup. LoadOnly skips restore, drop, create, the data check and the
        /// in-progress wait, going straight to load, export and backup.
        /// </summary>
        public enum StepsEnum
        {
            CreateOnly = 0,
            LoadOnly   = 1,
            Both       = 2,
        }

        private TableManagerCollection _tableManagerCollection;
        /// <summary>
        /// The data path and remote flag are used both by the first connect in Initialize and by
        /// every DatabaseConnect that DoChange builds.
        /// </summary>
        private string _dataPath;
        private bool _remote;
        /// <summary>
        /// _inPath is the source for load and restore, and _outPath is the target for export and
        /// backup. When the path is null or empty, the operation is skipped and reported as
        /// success.
        /// </summary>
        private string _inPath;
        private string _outPath;
        private bool _allowEmpty;
        private SetupTypeEnum _setupType;
        /// <summary>
        /// May be null. Every Want flag and IsRestore then falls back to its default, and
        /// AskDataExistsAction skips its setup-value shortcut.
        /// </summary>
        private DatabaseSetupValues _setupValues;
        private IWin32Window _owner;
        private StepsEnum _steps;
        /// <summary>
        /// NotAllowed makes DoAuto go through DoChange even when a database already exists.
        /// </summary>
        private ExistingDatabaseEnum _existingDatabaseAction;
        private bool _restoredDatabase;
        /// <summary>
        /// An optional progress sink. It stays null when no delegates are given, is opened in
        /// Initialize and is handed back to the delegates in Dispose.
        /// </summary>
        private IDynamicProgress _prog;
        private DynamicProgressDelegates _dynamicProgressDelegates;
        private TimeSpan _spanDrop;
        private TimeSpan _spanClear;
        private TimeSpan _spanExport;
        private TimeSpan _spanLoad;
        private TimeSpan _spanBackup;
        private TimeSpan _spanRestore;

        private TextBox _textBoxDatabase;
        private Button _buttonAccept;
        private Button _buttonDelete;
        private TextBox _textBoxResults;
        private Label _labelResults;
        private Button _buttonChange;
        private Label _labelDatabase;
        private Button _buttonReset;
        private Button _buttonUse;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer _timerAbort;

        /// <summary>
        /// _showing is set just before ShowDialog. _closing is set by every close request. A chain
        /// that completes before the dialog appears therefore makes ShowIfNeeded return without
        /// showing it.
        /// </summary>
        bool _showing = false;
        bool _closing = false;

        public DatabaseWizard()
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        /// <summary>
        /// Stores the options, then connects once under a progress phase. When steps other than
        /// LoadOnly will run, it also verifies every table manager's tables. Problems are only
        /// reported in the text boxes; the wizard's later steps react to them.
        /// </summary>
        public void Initialize(
            TableManagerCollection tableManagerCollection, 
            DatabaseSetupValues setupValues,
            StepsEnum steps, 
            string dataPath, 
            bool remote, 
            string inPath, 
            string outPath, 
            bool allowEmpty, 
            SetupTypeEnum setupType,
            ExistingDatabaseEnum existingDatabaseAction,
            DynamicProgressDelegates dynamicProgressDelegates)
        {
            _tableManagerCollection     = tableManagerCollection;
            _dataPath                   = dataPath;
            _remote                     = remote;
            _inPath                     = inPath;
            _outPath                    = outPath;
            _allowEmpty                 = allowEmpty;
            _setupType                  = setupType;
            _setupValues                = setupValues;
            _steps                      = steps;
            _existingDatabaseAction     = existingDatabaseAction;
            _dynamicProgressDelegates   = dynamicProgressDelegates;

            // When the setup is shared, a marker is appended to the title, after whatever the
            // constructor put there.
            if ((setupValues) != null)
            {
                if (setupValues.Shared)
                {
                    Text += String.Format(" [{0}]", RS.CDB_UI_SHARED);
                }
            }

            _prog = null;
            if (_dynamicProgressDelegates != null)
            {
                _prog = _dynamicProgressDelegates.OnOpenDynamicProgress();
            }
            ProgressHelpers.Begin(_prog, RS.CDB_UI_CONNECTING, Int32.MaxValue, AllowCancelEnum.No);
            try
            {
                string databaseName = "";
                // Only DatabaseDoesntExist gets special handling. The database name reported by
                // the connect call is shown so the user sees which database is missing. Other
                // failures leave the name box unchanged.
                TableManager.ConnectFailureEnum connectFailure = TableManager.ConnectFailureEnum.NoError;
                bool connected = _tableManagerCollection.Connect(_dataPath, _remote, out connectFailure, ref databaseName, false, false);
                switch (connectFailure)
                {
                    case TableManager.ConnectFailureEnum.DatabaseDoesntExist :
                        _textBoxDatabase.Text = databaseName;
                        break;
                }
                if (connected)
                {
                    // Verification is skipped for LoadOnly because that mode never creates tables.
                    // The loop keeps going after a failure, so every manager is checked. The
                    // message uses databaseName as left by the last check that touched it.
                    if (_steps != StepsEnum.LoadOnly)
                    {
                        bool found = true;
                        Table.BeginForeach();
                        foreach (ITableManager tableManagerInterface in _tableManagerCollection.TableManagers)
                        {
                            TableManager tableManager = (TableManager)tableManagerInterface;
                            if (!tableManager.CheckAndVerifyAllTables(ref databaseName))
                            {
                                found = false;
                            }
                        }
                        Table.EndForeach();
                        if (!found)
                        {
                            _textBoxResults.Text = RS.CDB_UI_BAD_TABLE(databaseName);
                        }
                    }
                }
            }
            finally
            {
                ProgressHelpers.End(_prog);
            }
        }

        /// <summary>
        /// The progress sink is handed back to the delegates that opened it. Nulling it means a
        /// second Dispose does not close it again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                if (_prog != null)
                {
                    if (_dynamicProgressDelegates != null)
                    {
                        _dynamicProgressDelegates.OnCloseDynamicProgress(_prog);
                    }
                    _prog = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Update forces an immediate repaint. The operations that follow run synchronously on the
        /// UI thread, so without it a status message would appear only after the next long call
        /// returns.
        /// </summary>
        private void SetResult(string result)
        {
            _textBoxResults.Text = result;
            _textBoxResults.Update();
        }

        /// <summary>
        /// Only the first distinct database is looked at. When there is none, the name box keeps
        /// its previous text and false is returned.
        /// </summary>
        private bool CheckForDatabase()
        {
            bool foundDatabase = false;
            Core.Db.Database.Database[] dbs = _tableManagerCollection.GetDistinctDatabases();
            if (dbs.Length > 0)
            {
                _textBoxDatabase.Text = dbs[0].GetName(NameStyleEnum.Database);
                foundDatabase = dbs[0].Exists();
            }
            return foundDatabase;
        }

        /// <summary>
        /// The idle state the chain falls back to. Accept and Delete require an existing database,
        /// while Change is always available so another database can be picked.
        /// </summary>
        private void InitStep1()
        {
            bool foundDatabase = CheckForDatabase();
            _buttonAccept.Enabled = foundDatabase;
            _buttonChange.Enabled = true;
            _buttonDelete.Enabled = foundDatabase;
            _buttonReset.Hide();
            _buttonUse.Hide();
        }

        private void InitStep2()
        {
            _buttonAccept.Enabled = false;
            _buttonChange.Enabled = false;
            _buttonDelete.Enabled = false;
            _buttonReset.Hide();
            _buttonUse.Hide();
        }

        private void InitStep3()
        {
            _buttonAccept.Enabled = false;
            _buttonChange.Enabled = false;
            _buttonDelete.Enabled = false;
            _buttonReset.Hide();
            _buttonUse.Hide();
        }

        /// <summary>
        /// Waiting state of step 4. The Reset button is shown with the abort caption, so clicking
        /// it closes the dialog with Abort instead of resetting.
        /// </summary>
        private void InitStep4()
        {
            _buttonAccept.Enabled = false;
            _buttonChange.Enabled = false;
            _buttonDelete.Enabled = false;
            _buttonReset.Text = _textAbort;
            _buttonReset.Show();
            _buttonUse.Hide();
        }

        private void InitStep5()
        {
            _buttonAccept.Enabled = false;
            _buttonChange.Enabled = false;
            _buttonDelete.Enabled = false;
            _buttonReset.Hide();
            _buttonUse.Hide();
        }

        /// <summary>
        /// Export state. The Reset button carries the export caption, so a click reruns DoStep6.
        /// </summary>
        private void InitStep6()
        {
            _buttonAccept.Enabled = false;
            _buttonChange.Enabled = false;
            _buttonDelete.Enabled = false;
            _buttonReset.Text = _textExport;
            _buttonReset.Show();
            _buttonUse.Hide();
        }

        private void InitStep7()
        {
            _buttonAccept.Enabled = false;
            _buttonChange.Enabled = false;
            _buttonDelete.Enabled = false;
            _buttonReset.Hide();
            _buttonUse.Hide();
        }

        /// <summary>
        /// Builds the fixed layout. Reset and Use start hidden and share the column to the right of
        /// the results box. The abort timer ticks every 1000 ms, which is the polling period of
        /// step 4.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._labelDatabase = new System.Windows.Forms.Label();
            this._textBoxDatabase = new System.Windows.Forms.TextBox();
            this._buttonAccept = new System.Windows.Forms.Button();
            this._buttonChange = new System.Windows.Forms.Button();
            this._buttonDelete = new System.Windows.Forms.Button();
            this._textBoxResults = new System.Windows.Forms.TextBox();
            this._labelResults = new System.Windows.Forms.Label();
            this._buttonReset = new System.Windows.Forms.Button();
            this._buttonUse = new System.Windows.Forms.Button();
            this._timerAbort = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // _labelDatabase
            // 
            this._labelDatabase.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelDatabase.Location = new System.Drawing.Point(12, 15);
            this._labelDatabase.Name = "_labelDatabase";
            this._labelDatabase.Size = new System.Drawing.Size(152, 16);
            this._labelDatabase.TabIndex = 0;
            this._labelDatabase.Text = "Current Database:";
            this._labelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _textBoxDatabase
            // 
            this._textBoxDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxDatabase.Location = new System.Drawing.Point(170, 14);
            this._textBoxDatabase.Name = "_textBoxDatabase";
            this._textBoxDatabase.ReadOnly = true;
            this._textBoxDatabase.Size = new System.Drawing.Size(74, 20);
            this._textBoxDatabase.TabIndex = 1;
            // 
            // _buttonAccept
            // 
            this._buttonAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonAccept.Enabled = false;
            this._buttonAccept.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonAccept.Location = new System.Drawing.Point(250, 12);
            this._buttonAccept.Name = "_buttonAccept";
            this._buttonAccept.Size = new System.Drawing.Size(75, 23);
            this._buttonAccept.TabIndex = 2;
            this._buttonAccept.Text = "&Accept";
            this._buttonAccept.Click += new System.EventHandler(this._buttonAccept_Click);
            // 
            // _buttonChange
            // 
            this._buttonChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonChange.Enabled = false;
            this._buttonChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonChange.Location = new System.Drawing.Point(331, 12);
            this._buttonChange.Name = "_buttonChange";
            this._buttonChange.Size = new System.Drawing.Size(75, 23);
            this._buttonChange.TabIndex = 3;
            this._buttonChange.Text = "&Change";
            this._buttonChange.Click += new System.EventHandler(this._buttonChange_Click);
            // 
            // _buttonDelete
            // 
            this._buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonDelete.Enabled = false;
            this._buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonDelete.Location = new System.Drawing.Point(412, 12);
            this._buttonDelete.Name = "_buttonDelete";
            this._buttonDelete.Size = new System.Drawing.Size(75, 23);
            this._buttonDelete.TabIndex = 4;
            this._buttonDelete.Text = "&Delete";
            this._buttonDelete.Click += new System.EventHandler(this._buttonDelete_Click);
            // 
            // _textBoxResults
            // 
            this._textBoxResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxResults.Location = new System.Drawing.Point(12, 57);
            this._textBoxResults.Multiline = true;
            this._textBoxResults.Name = "_textBoxResults";
            this._textBoxResults.ReadOnly = true;
            this._textBoxResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._textBoxResults.Size = new System.Drawing.Size(394, 52);
            this._textBoxResults.TabIndex = 6;
            // 
            // _labelResults
            // 
            this._labelResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._labelResults.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelResults.Location = new System.Drawing.Point(12, 38);
            this._labelResults.Name = "_labelResults";
            this._labelResults.Size = new System.Drawing.Size(403, 16);
            this._labelResults.TabIndex = 5;
            this._labelResults.Text = "&Results:";
            this._labelResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _buttonReset
            // 
            this._buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonReset.Location = new System.Drawing.Point(412, 57);
            this._buttonReset.Name = "_buttonReset";
            this._buttonReset.Size = new System.Drawing.Size(75, 23);
            this._buttonReset.TabIndex = 7;
            this._buttonReset.Text = "&Reset";
            this._buttonReset.Visible = false;
            this._buttonReset.Click += new System.EventHandler(this._buttonReset_Click);
            // 
            // _buttonUse
            // 
            this._buttonUse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonUse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonUse.Location = new System.Drawing.Point(412, 86);
            this._buttonUse.Name = "_buttonUse";
            this._buttonUse.Size = new System.Drawing.Size(75, 23);
            this._buttonUse.TabIndex = 8;
            this._buttonUse.Text = "&Use";
            this._buttonUse.Visible = false;
            this._buttonUse.Click += new System.EventHandler(this._buttonUse_Click);
            // 
            // _timerAbort
            // 
            this._timerAbort.Interval = 1000;
            this._timerAbort.Tick += new System.EventHandler(this._timerAbort_Tick);
            // 
            // DatabaseWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(499, 121);
            this.Controls.Add(this._buttonUse);
            this.Controls.Add(this._buttonReset);
            this.Controls.Add(this._labelResults);
            this.Controls.Add(this._textBoxResults);
            this.Controls.Add(this._textBoxDatabase);
            this.Controls.Add(this._buttonDelete);
            this.Controls.Add(this._buttonChange);
            this.Controls.Add(this._buttonAccept);
            this.Controls.Add(this._labelDatabase);
            this.MinimumSize = new System.Drawing.Size(507, 155);
            this.Name = "DatabaseWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Jalterel Database Wizard";
            this.Load += new System.EventHandler(this.DatabaseWizard_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The end point of every failed step. The chain stops here, leaving the failure text in
        /// the results box, and waits for Accept, Change or Delete.
        /// </summary>
        private void DoStep1()
        {
            InitStep1();
        }

        /// <summary>
        /// The idle hook is removed first, so a step 2 started from Accept, TestStep2 or DoAuto is
        /// not started again by CheckForStep2. Restore, drop and create each return true when
        /// skipped, so only a real failure returns to step 1.
        /// </summary>
        private void DoStep2()
        {
            Application.Idle -= new EventHandler(CheckForStep2);
            if (_steps == StepsEnum.LoadOnly)
            {
                DoStep3();
                return;
            }
            InitStep2();
            if (!RestoreDatabase())
            {
                DoStep1();
                return;
            }
            if (!DropTables())
            {
                DoStep1();
                return;
            }
            if (!CreateTables())
            {
                DoStep1();
                return;
            }
            DoStep3();
        }

        /// <summary>
        /// The connection string is altered before anything else, including in LoadOnly mode, so
        /// load, export and backup run on the altered connection.
        /// </summary>
        private void DoStep3()
        {
            _tableManagerCollection.AlterConnectionString(true);

            if (_steps == StepsEnum.LoadOnly)
            {
                DoStep4();
                return;
            }
            InitStep3();
            if (IsAlreadyInProgress())
            {
                DoStep4();
            }
            // count is the number of managers holding data. done counts managers without data,
            // plus those whose load status is Unknown or was Complete before DataExists.When.
            // Example: three managers, one empty, one Unknown and one Complete after that time
            // give count 2 and done 2, so the user is asked.
            int count = 0;
            int done  = 0;
            foreach (ITableManager tableManagerInterface in _tableManagerCollection.TableManagers)
            {
                TableManager tableManager = (TableManager)tableManagerInterface;
                if (tableManager.HasData())
                {
                    count++;
                    TableCollectionInfo tableCollectionInfo = _tableManagerCollection.Settings.GetTableCollectionInfo(tableManager.Name, tableManager.AppLayoutVersion);
                    switch (tableCollectionInfo.LoadStatus)
                    {
                        case TableCollectionInfo.LoadStatusEnum.Unknown :
                            done++;
                            break;
                        case TableCollectionInfo.LoadStatusEnum.Complete :
                            if (tableCollectionInfo.When < _tableManagerCollection.Settings.DataExists.When)
                            {
                                done++;
                            }
                            break;
                    }
                }
                else
                {
                    done++;
                }
            }
            // Decision order: remote always keeps the data without saving the choice. Otherwise no
            // data at all resets and saves Reset. When done is zero, every manager with data has a
            // status that is neither Unknown nor stale, so the data is kept. Any other case asks.
            bool saveToXML;
            if (_remote)
            {
                DoUse(false);
            }
            else if (count == 0)
            {
                DoReset(true);
            }
            else if (done == 0)
            {
                DoUse(false);
            }
            else
            {
                // A choice read from saved settings sets saveToXML, so it is not written back
                // again. A fresh choice from the setup values is saved.
                switch (AskDataExistsAction(out saveToXML))
                {
                    case DataExistsInfo.ActionEnum.Reset :
                        DoReset(!saveToXML);
                        break;
                    case DataExistsInfo.ActionEnum.Use :
                        DoUse(!saveToXML);
                        break;
                    // Unknown does nothing. The Reset and Use buttons that AskDataExistsAction
                    // showed stay visible, and the user's click continues the chain.
                    default :
                        break;
                }
            }
        }

        /// <summary>
        /// Starts polling instead of waiting in a loop, so the UI stays responsive. Each tick
        /// checks the in-progress marks and reruns step 3 once none remain.
        /// </summary>
        private void DoStep4()
        {
            if (_steps == StepsEnum.LoadOnly)
            {
                DoStep5();
                return;
            }
            InitStep4();
            _timerAbort.Start();
        }

        /// <summary>
        /// Loading is the only work of this step. A load failure sends the chain back to step 1
        /// before export or backup run.
        /// </summary>
        private void DoStep5()
        {
            if (_steps == StepsEnum.CreateOnly)
            {
                DoStep6();
                return;
            }
            InitStep5();
            if (!LoadTables())
            {
                DoStep1();
                return;
            }
            DoStep6();
        }

        private void DoStep6()
        {
            if (_steps == StepsEnum.CreateOnly)
            {
                DoStep7();
                return;
            }
            InitStep6();
            if (!ExportTables())
            {
                DoStep1();
                return;
            }
            DoStep7();
        }

        /// <summary>
        /// The final step. CreateOnly closes with OK without a backup, and other modes close with
        /// OK only after BackupDatabase succeeds or is skipped.
        /// </summary>
        private void DoStep7()
        {
            if (_steps == StepsEnum.CreateOnly)
            {
                DialogResult = DialogResult.OK;
                CloseIfShowing();
                return;
            }
            InitStep7();
            if (!BackupDatabase())
            {
                DoStep1();
                return;
            }

            DialogResult = DialogResult.OK;
            CloseIfShowing();
        }

        /// <summary>
        /// Silent mode never shows the dialog. It runs DoAuto with step 2 forced and reports OK
        /// only when a database already existed; otherwise it returns whatever result the steps
        /// set, starting from Cancel.
        /// </summary>
        public DialogResult ShowIfNeeded(IWin32Window owner)
        {
            if (Core.Data.ApplicationData.Silent)
            {
                DialogResult = DialogResult.Cancel;
                if (DoAuto(true))
                {
                    DialogResult = DialogResult.OK;
                }
                return DialogResult;
            }
            _owner = owner;
            // The idle hook gives TestStep2 a second chance once the dialog's message loop is
            // running. The direct call below runs the whole chain before showing when the
            // collection is already connected.
            Application.Idle += new EventHandler(CheckForStep2);
            TestStep2();
            // The chain already reached CloseIfShowing, so the result is returned without ever
            // showing the dialog.
            if (_closing)
            {
                return DialogResult;
            }
            _showing = true;
            return ShowDialog(owner);
        }

        /// <summary>
        /// Close is called only after ShowDialog has started. Before that, the flag alone tells
        /// ShowIfNeeded not to show the dialog.
        /// </summary>
        public void CloseIfShowing()
        {
            _closing = true;
            if (_showing)
            {
                Close();
            }
        }

        /// <summary>
        /// A saved action other than Unknown wins and is flagged as saved. Otherwise the Reset and
        /// Use buttons are shown, and a setup-value answer is tried, compared case-insensitively.
        /// </summary>
        private DataExistsInfo.ActionEnum AskDataExistsAction(out bool savedValue)
        {
            savedValue = false;
            if (_tableManagerCollection.Settings.DataExists.Action != DataExistsInfo.ActionEnum.Unknown)
            {
                savedValue = true;
                return _tableManagerCollection.Settings.DataExists.Action;
            }
            SetResult(RS.CDB_UI_TABLE_CONTAINS_DATA);
            _buttonReset.Text = _textReset;
            _buttonReset.Show();
            _buttonUse  .Show();
            if ((_setupValues != null) && (_setupValues.IfDatabaseExists != null))
            {
                if      (String.Compare(_setupValues.IfDatabaseExists, "Delete", true) == 0)
                {
                    return(DataExistsInfo.ActionEnum.Use);
                }
                else if (String.Compare(_setupValues.IfDatabaseExists, "Reset", true) == 0)
                {
                    return(DataExistsInfo.ActionEnum.Reset);
                }
                else if (String.Compare(_setupValues.IfDatabaseExists, "Use", true) == 0)
                {
                    return(DataExistsInfo.ActionEnum.Use);
                }
                // An unrecognised answer is cleared, so later calls with the same setup values do
                // not retry it and fall straight to the buttons.
                _setupValues.IfDatabaseExists = null;
            }
            return DataExistsInfo.ActionEnum.Unknown;
        }
        
        /// <summary>
        /// Reloads the settings XML on each call. When it cannot be loaded, nothing counts as in
        /// progress; otherwise the first manager with an InProgress load status answers true.
        /// </summary>
        private bool IsAlreadyInProgress()
        {
            if (_tableManagerCollection.Settings.LoadFromXml())
            {
                foreach (ITableManager tableManagerInterface in _tableManagerCollection.TableManagers)
                {
                    TableManager tableManager = (TableManager)tableManagerInterface;
                    TableCollectionInfo tableCollectionInfo = _tableManagerCollection.Settings.GetTableCollectionInfo(tableManager.Name, tableManager.AppLayoutVersion);
                    if (tableCollectionInfo.LoadStatus == TableCollectionInfo.LoadStatusEnum.InProgress)
                    {
                        return(true);
                    }
                }
            }
            return(false);
        }

        /// <summary>
        /// True when a non-empty RestorePath is set. This makes DropTables and CreateTables no-ops
        /// and is passed to clear and load. It is independent of WantRestore, which gates
        /// RestoreDatabase.
        /// </summary>
        private bool IsRestore
        {
            get
            {
                bool isRestore = false;
                if ((_setupValues != null) && (_setupValues.RestorePath != null) && (_setupValues.RestorePath.Length > 0))
                {
                    isRestore = true;
                }
                return(isRestore);
            }
        }

        /// <summary>
        /// Drop, Export, Restore and Backup run only on an explicit "yes", compared
        /// case-insensitively. Null setup values or a missing flag turn them off.
        /// </summary>
        private bool WantDrop
        {
            get
            {
                bool wantDrop = false;
                if ((_setupValues != null) && (_setupValues.Drop != null) && (String.Compare(_setupValues.Drop, "yes", true) == 0))
                {
                    wantDrop = true;
                }
                return(wantDrop);
            }
        }

        /// <summary>
        /// Clear and Load use the opposite default: they run unless the flag is explicitly "no".
        /// </summary>
        private bool WantClear
        {
            get
            {
                bool wantClear = true;
                if ((_setupValues != null) && (_setupValues.Clear != null) && (String.Compare(_setupValues.Clear, "no", true) == 0))
                {
                    wantClear = false;
                }
                return(wantClear);
            }
        }

        private bool WantLoad
        {
            get
            {
                bool wantLoad = true;
                if ((_setupValues != null) && (_setupValues.Load != null) && (String.Compare(_setupValues.Load, "no", true) == 0))
                {
                    wantLoad = false;
                }
                return(wantLoad);
            }
        }

        private bool WantExport
        {
            get
            {
                bool wantExport = false;
                if ((_setupValues != null) && (_setupValues.Export != null) && (String.Compare(_setupValues.Export, "yes", true) == 0))
                {
                    wantExport = true;
                }
                return(wantExport);
            }
        }

        private bool WantRestore
        {
            get
            {
                bool wantRestore = false;
                if ((_setupValues != null) && (_setupValues.Restore != null) && (String.Compare(_setupValues.Restore, "yes", true) == 0))
                {
                    wantRestore = true;
                }
                return(wantRestore);
            }
        }

        private bool WantBackup
        {
            get
            {
                bool wantBackup = false;
                if ((_setupValues != null) && (_setupValues.Backup != null) && (String.Compare(_setupValues.Backup, "yes", true) == 0))
                {
                    wantBackup = true;
                }
                return(wantBackup);
            }
        }

        /// <summary>
        /// Failure is judged by whether any table came back in the failure list, not by the
        /// returned flag. Each failed table adds its own line to the message.
        /// </summary>
        private bool DropTables()
        {
            if (!WantDrop)
            {
                return true;
            }
            if (IsRestore)
            {
                return true;
            }
            List<Table> tableList = new List<Table>();
            DateTime expireTime = DateTime.Now;
            bool result = _tableManagerCollection.DropAllTables(tableList, _prog, false);
            TimeSpan span = DateTime.Now.Subtract(expireTime);
            _spanDrop = span;
            if (tableList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(RS.CDB_UI_ERROR_DROPPING);
                foreach (Table table in tableList)
                {
                    sb.Append(RS.CDB_UI_DROP_FAILED(table.GetName(NameStyleEnum.Database)));
                }
                SetResult(sb.ToString());
                return false;
            }
            else
            {
                SetResult(RS.SUCCESSFULLY_DROPPED_TABLES);
                return true;
            }
        }

        /// <summary>
        /// Two failure lists are kept: tables that could not be created and tables whose existing
        /// layout differs. Either one being non-empty fails the step.
        /// </summary>
        private bool CreateTables()
        {
            if (IsRestore)
            {
                return true;
            }
            List<TableResult> tableList = new List<TableResult>();
            List<Table>  otherTableList = new List<Table>();
            _tableManagerCollection.CreateAllTables(tableList, otherTableList, _prog, false, false);
            if ((tableList.Count > 0) || (otherTableList.Count > 0))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(RS.CDB_UI_ERROR_CREATING);
                foreach (TableResult tableResult in tableList)
                {
                    sb.Append(RS.CDB_UI_CREATE_FAILED(tableResult.Table.GetName(NameStyleEnum.Database)));
                }
                foreach (Table table in otherTableList)
                {
                    sb.Append(RS.CDB_UI_DIFF_LAYOUT(table.GetName(NameStyleEnum.Database)));
                }
                SetResult(sb.ToString());
                return false;
            }
            else
            {
                SetResult(RS.SUCCESSFULLY_CREATED_TABLES);
                return true;
            }
        }

        /// <summary>
        /// Clearing is told to skip the restore-related handling by passing the negation of
        /// IsRestore. Failure is judged by the returned flag, and each listed table is reported
        /// with its result text.
        /// </summary>
        private bool ClearTables()
        {
            if (!WantClear)
            {
                return true;
            }
            List<TableResult> tableList = new List<TableResult>();
            DateTime expireTime = DateTime.Now;
            bool result = _tableManagerCollection.ClearAllTables(!IsRestore, true, tableList, _prog);
            TimeSpan span = DateTime.Now.Subtract(expireTime);
            _spanClear = span;
            if (!result)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(RS.COULD_NOT_CLEAR_THE_FOLLOWING_TABLES);
                foreach (TableResult tableResult in tableList)
                {
                    sb.AppendFormat("{0} - {1}\r\n", tableResult.Table.GetName(NameStyleEnum.Database), tableResult.Result);
                }
                SetResult(sb.ToString());
                return false;
            }
            SetResult(RS.SUCCESSFULLY_CLEARED_TABLES);
            return true;
        }

        /// <summary>
        /// Skipped when loading is turned off or there is no input path. The input path is wrapped
        /// as a directory, and IsRestore is forwarded to the load.
        /// </summary>
        private bool LoadTables()
        {
            if (!WantLoad)
            {
                return true;
            }
            if (String.IsNullOrEmpty(_inPath))
            {
                return true;
            }
            List<TableResult> tableList = new List<TableResult>();
            DateTime expireTime = DateTime.Now;
            bool result = _tableManagerCollection.LoadAllTables(new RealDirectory(_inPath), IsRestore, false, tableList, _prog, false);
            TimeSpan span = DateTime.Now.Subtract(expireTime);
            _spanLoad = span;
            if (!result)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(RS.COULD_NOT_LOAD_THE_FOLLOWING_TABLES);
                foreach (TableResult tableResult in tableList)
                {
                    sb.AppendFormat("{0} - {1}\r\n", tableResult.Table.GetName(NameStyleEnum.Database), tableResult.Result);
                }
                SetResult(sb.ToString());
                return false;
            }
            SetResult(RS.SUCCESSFULLY_LOADED_TALBES);
            return true;
        }

        private bool ExportTables()
        {
            if (!WantExport)
            {
                return true;
            }
            // Xml is the export style when no setup values are given.
            ExportStyleEnum exportStyle = ExportStyleEnum.Xml;
            if (_setupValues != null)
            {
                exportStyle = _setupValues.ExportStyle;
            }
            // The path check comes after the style is chosen, but either way an empty output path
            // skips export and counts as success.
            if (String.IsNullOrEmpty(_outPath))
            {
                return true;
            }
            List<TableResult> tableList = new List<TableResult>();
            DateTime expireTime = DateTime.Now;
            bool result = _tableManagerCollection.ExportAllTables(exportStyle, _outPath, _allowEmpty, tableList, _prog, false);
            TimeSpan span = DateTime.Now.Subtract(expireTime);
            _spanExport = span;
            if (!result)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(RS.COULD_NOT_EXPORT_THE_FOLLOWING_TABLES);
                foreach (TableResult tableResult in tableList)
                {
                    sb.AppendFormat("{0} - {1}\r\n", tableResult.Table.GetName(NameStyleEnum.Database), tableResult.Result);
                }
                SetResult(sb.ToString());
                return false;
            }
            SetResult(RS.SUCCESSFULLY_EXPORTED_TABLES);
            return true;
        }

        /// <summary>
        /// Runs during step 2, before drop and create, using the input path as the backup source.
        /// Failures list each database with its result text.
        /// </summary>
        private bool RestoreDatabase()
        {
            if (!WantRestore)
            {
                return true;
            }
            if (String.IsNullOrEmpty(_inPath))
            {
                return true;
            }
            List<DatabaseResult> databaseList = new List<DatabaseResult>();
            DateTime expireTime = DateTime.Now;
            bool result = _tableManagerCollection.RestoreAllDatabases(_inPath, databaseList, _prog, false);
            TimeSpan span = DateTime.Now.Subtract(expireTime);
            _spanRestore = span;
            if (!result)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(RS.COULD_NOT_RESTORE_THE_FOLLOWING_DATABASES);
                foreach (DatabaseResult databaseResult in databaseList)
                {
                    sb.AppendFormat("{0} - {1}\r\n", databaseResult.Database.GetName(NameStyleEnum.Database), databaseResult.Result);
                }
                SetResult(sb.ToString());
                return false;
            }
            SetResult(RS.SUCCESSFULLY_RESTORED_DATABASES);
            return true;
        }

        /// <summary>
        /// Runs last in step 7, writing to the output path. A failure keeps the dialog open at step
        /// 1.
        /// </summary>
        private bool BackupDatabase()
        {
            if (!WantBackup)
            {
                return true;
            }
            if (String.IsNullOrEmpty(_outPath))
            {
                return true;
            }
            List<DatabaseResult> databaseList = new List<DatabaseResult>();
            DateTime expireTime = DateTime.Now;
            bool result = _tableManagerCollection.BackupAllDatabases(_outPath, databaseList, _prog, false);
            TimeSpan span = DateTime.Now.Subtract(expireTime);
            _spanBackup = span;
            if (!result)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(RS.COULD_NOT_BACKUP_THE_FOLLOWING_DATABASES);
                foreach (DatabaseResult databaseResult in databaseList)
                {
                    sb.AppendFormat("{0} - {1}\r\n", databaseResult.Database.GetName(NameStyleEnum.Database), databaseResult.Result);
                }
                SetResult(sb.ToString());
                return false;
            }
            SetResult(RS.SUCCESSFULLY_BACKEDUP_DATABASES);
            return true;
        }

        /// <summary>
        /// Goes through DoChange when no database exists or existing ones are not allowed. A
        /// cancelled or aborted change stops here with false. The return value reports only whether
        /// a database existed at the start, not whether later steps succeeded.
        /// </summary>
        private bool DoAuto(bool forceStep2)
        {
            bool foundDatabase = CheckForDatabase();
            if (!foundDatabase || (_existingDatabaseAction == ExistingDatabaseEnum.NotAllowed))
            {
                if (!DoChange(ref _setupValues))
                {
                    return false;
                }
            }
            if (!foundDatabase || forceStep2)
            {
                DoStep2();
            }
            return foundDatabase;
        }

        /// <summary>
        /// Runs the chain only when the collection is already connected; otherwise it shows the
        /// idle buttons and waits for the user.
        /// </summary>
        private void TestStep2()
        {
            if (_tableManagerCollection.Connected)
            {
                DoStep2();
            }
            else
            {
                InitStep1();
           }
        }

        /// <summary>
        /// The hook removes itself, so it fires only once per subscription.
        /// </summary>
        private void CheckForStep2(object sender, EventArgs e)
        {
            Application.Idle -= new EventHandler(CheckForStep2);
            TestStep2();
        }

        /// <summary>
        /// Loops until DatabaseConnect connects. An abort or a declined retry breaks out with the
        /// dialog result set and a close request made. Each attempt builds a new DatabaseConnect.
        /// </summary>
        private bool DoChange(ref DatabaseSetupValues setupValues)
        {
            bool connected = false;
            bool restored  = false;
            while (!connected)
            {
                DatabaseConnect databaseConnect = new DatabaseConnect(_dataPath, _remote, _setupType == SetupTypeEnum.Typical, _existingDatabaseAction, _owner, _prog);
                connected = databaseConnect.Connect(ref _tableManagerCollection, setupValues, true);
                _restoredDatabase = databaseConnect.RestoredDatabase;
                // After a restore, Reset is saved as the data-exists action and every table
                // manager is marked in progress. This makes step 3 wait and later reset the data
                // instead of asking.
                if (_restoredDatabase)
                {
                    string message;
                    if (_tableManagerCollection.Settings.LoadFromXml())
                    {
                        _tableManagerCollection.Settings.DataExists.Action = DataExistsInfo.ActionEnum.Reset;
                        _tableManagerCollection.Settings.SaveToXml(out message);
                    }
                    foreach (ITableManager tableManagerInterface in _tableManagerCollection.TableManagers)
                    {
                        TableManager tableManager = (TableManager)tableManagerInterface;
                        _tableManagerCollection.SetInProgress(tableManager, out message);
                    }
                }
                // Abort is checked even when the attempt connected, so an aborted connection still
                // returns false below.
                if (databaseConnect.Aborted)
                {
                    DialogResult = DialogResult.Abort;
                    CloseIfShowing();
                    restored = true;
                    break;
                }
                // Default button is No, so pressing Enter stops retrying and closes with Cancel.
                if (!connected)
                {
                    DialogResult dr = MessageBoxOld.YesNoQuestion(this, RS.COULD_NOT_CONNECT_TO_DATABASE_TRY_AGAIN, MessageBoxDefaultButton.Button2);
                    if (dr != DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Cancel;
                        CloseIfShowing();
                        restored = true;
                        break;
                    }
                }
            }
            if (connected)
            {
                SetResult(RS.SUCCESSFULLY_CHANGED_DATABASE);
                DoStep1();
            }
            else
            {
                SetResult(RS.DATABASE_NOT_CHANGED);
            }
            // False means the user aborted or declined; the success message and DoStep1 above
            // still run when the connection had succeeded.
            return !restored;
        }

        /// <summary>
        /// Saves Reset when asked to, then clears the tables and continues at step 5. If saving
        /// fails, the error is shown and the chain stops without clearing.
        /// </summary>
        private void DoReset(bool updateXml)
        {
            bool success = true;
            if (updateXml)
            {
                success = false;
                // The message starts as the load-failure text and is emptied only on a successful
                // save. Its length then tells whether an error must be shown.
                string message = RS.COUNT_NOT_LOAD_XML_TO_SAVE_SETTING;
                if (_tableManagerCollection.Settings.LoadFromXml())
                {
                    _tableManagerCollection.Settings.DataExists.Action = DataExistsInfo.ActionEnum.Reset;
                    if (_tableManagerCollection.Settings.SaveToXml(out message))
                    {
                        message = "";
                        success = true;
                    }
                }
                if (message.Length > 0)
                {
                    SetResult(RS.ERROR_WRITING_TO_REGISTRY(message));
                }
            }
            if (success)
            {
                if (!ClearTables())
                {
                    DoStep1();
                    return;
                }
                // Goes straight to the load step, skipping the in-progress wait of step 4.
                DoStep5();
            }
        }

        /// <summary>
        /// Same saving rules as DoReset but records Use. It then skips clearing and loading and
        /// continues at the export step.
        /// </summary>
        private void DoUse(bool updateXml)
        {
            bool success = true;
            if (updateXml)
            {
                success = false;
                string message = RS.COUNT_NOT_LOAD_XML_TO_SAVE_SETTING;
                if (_tableManagerCollection.Settings.LoadFromXml())
                {
                    _tableManagerCollection.Settings.DataExists.Action = DataExistsInfo.ActionEnum.Use;
                    if (_tableManagerCollection.Settings.SaveToXml(out message))
                    {
                        message = "";
                        success = true;
                    }
                }
                if (message.Length > 0)
                {
                    SetResult(RS.ERROR_WRITING_TO_REGISTRY(message));
                }
            }
            if (success)
            {
                DoStep6();
            }
        }

        private void _buttonAccept_Click(object sender, EventArgs e)
        {
            DoStep2();
        }

        /// <summary>
        /// Drops all tables first and attempts to drop the databases only when every table drop
        /// succeeded. Either failure lists the affected names. Step 1 then re-reads which database
        /// exists.
        /// </summary>
        private void _buttonDelete_Click(object sender, EventArgs e)
        {
            bool success = true;
            List<Table> tableList = new List<Table>();
            if (!_tableManagerCollection.DropAllTables(tableList, _prog, true))
            {
                success = false;
                StringBuilder sb = new StringBuilder();
                sb.Append(RS.COULD_NOT_DELETE_THE_FOLLOWING_TABLES);
                foreach (Table table in tableList)
                {
                    sb.AppendFormat("{0}\r\n", table.GetName(NameStyleEnum.Database));
                }
                SetResult(sb.ToString());
            }
            if (success)
            {
                List<Core.Db.Database.Database> databaseList = new List<Core.Db.Database.Database>();
                if (!_tableManagerCollection.DropAllDatabases(true, databaseList, _prog, true))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(RS.COULD_NOT_DELETE_THE_FOLLOWING_DATABASES);
                    foreach (Core.Db.Database.Database database in databaseList)
                    {
                        sb.AppendFormat("{0}\r\n", database.GetName(NameStyleEnum.Database));
                    }
                    SetResult(sb.ToString());
                }
                else
                {
                    SetResult(RS.SUCCESSFULLY_DELETED_DATABASES);
                }
            }
            DoStep1();
        }

        /// <summary>
        /// Passes no setup values, so DatabaseConnect works from the user's input only.
        /// </summary>
        private void _buttonChange_Click(object sender, EventArgs e)
        {
            DatabaseSetupValues setupValues = null;
            DoChange(ref setupValues);
        }

        /// <summary>
        /// One button serves three roles, told apart by its caption: abort while waiting, export
        /// rerun, and otherwise Reset with the choice saved.
        /// </summary>
        private void _buttonReset_Click(object sender, EventArgs e)
        {
            if (_buttonReset.Text == _textAbort)
            {
                DialogResult = DialogResult.Abort;
                CloseIfShowing();
                return;
            }
            if (_buttonReset.Text == _textExport)
            {
                DoStep6();
                return;
            }
            DoReset(true);
        }

        /// <summary>
        /// A user's choice is always saved so the question is not asked again.
        /// </summary>
        private void _buttonUse_Click(object sender, EventArgs e)
        {
            DoUse(true);
        }

        /// <summary>
        /// Runs when the form loads. Step 2 is forced only when no database was found, so an
        /// existing database waits for Accept.
        /// </summary>
        private void DatabaseWizard_Load(object sender, EventArgs e)
        {
            DoAuto(false);
        }

        /// <summary>
        /// Polls once per interval. When no table set is still in progress, it stops itself before
        /// rerunning step 3, so a step 3 that leads back into step 4 restarts it cleanly.
        /// </summary>
        private void _timerAbort_Tick(object sender, EventArgs e)
        {
            if (!IsAlreadyInProgress())
            {
                _timerAbort.Stop();
                DoStep3();
            }
        }
    }
}
