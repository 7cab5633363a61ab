/*
 * Runs a Windows Forms dialog for backing up or restoring data, and passes the actual work to a
 * BackupController. Main sets up the application info and creates and initializes the controller.
 * In silent mode it runs the controller directly with no UI. Otherwise Initialize wires the form's
 * progress, question and results callbacks into the controller, and the form is then run. When the
 * parameters supply a path, the operation starts once on the first idle event and the form closes
 * on success. ApplicationData.Exit runs on every path out of Main through the finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.Res;

namespace Ixrerio.App.Backup
{
    public class BackupForm : FormBase
    {
        /// <summary>
        /// Time of the last forced repaint. MinValue makes the first TestForUpdate call always
        /// repaint.
        /// </summary>
        private DateTime _lastUpdate = DateTime.MinValue;

        public BackupForm()
        {
            this.InitializeComponent();
            this.ReplaceLanguage();
        }

        #region Dispose

        /// <summary>
        /// Assigned only in Initialize, and every action uses it, so Initialize must run before the
        /// form is shown.
        /// </summary>
        private BackupController _controller;

        private GroupBox _groupBoxAction;
        private Button _buttonCancel;
        private Button _buttonOK;
        private Label _labelPath;
        private RadioButton _radioButtonBackup;
        private ProgressBar _progressBar;
        private GroupBox _groupBoxProgress;
        private RadioButton _radioButtonRestore;
        private TextBox _textBoxPath;
        private Button _buttonBrowse;
        private FolderBrowserDialog _folderBrowser;
        private Label _labelProgress;
        private GroupBox _groupBoxResults;
        private TextBox _textBoxResults;
        private CheckBox _checkBoxComplete;
        private Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        #region InitializeConmponent

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources;
            resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupForm));
            this._groupBoxAction = new System.Windows.Forms.GroupBox();
            this._checkBoxComplete = new System.Windows.Forms.CheckBox();
            this._buttonBrowse = new System.Windows.Forms.Button();
            this._textBoxPath = new System.Windows.Forms.TextBox();
            this._radioButtonRestore = new System.Windows.Forms.RadioButton();
            this._radioButtonBackup = new System.Windows.Forms.RadioButton();
            this._labelPath = new System.Windows.Forms.Label();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonOK = new System.Windows.Forms.Button();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._groupBoxProgress = new System.Windows.Forms.GroupBox();
            this._labelProgress = new System.Windows.Forms.Label();
            this._folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this._groupBoxResults = new System.Windows.Forms.GroupBox();
            this._textBoxResults = new System.Windows.Forms.TextBox();
            this._groupBoxAction.SuspendLayout();
            this._groupBoxProgress.SuspendLayout();
            this._groupBoxResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBoxAction
            // 
            this._groupBoxAction.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this._groupBoxAction.Controls.Add(this._checkBoxComplete);
            this._groupBoxAction.Controls.Add(this._buttonBrowse);
            this._groupBoxAction.Controls.Add(this._textBoxPath);
            this._groupBoxAction.Controls.Add(this._radioButtonRestore);
            this._groupBoxAction.Controls.Add(this._radioButtonBackup);
            this._groupBoxAction.Controls.Add(this._labelPath);
            this._groupBoxAction.FlatStyle = FlatStyle.System;
            this._groupBoxAction.Location = new System.Drawing.Point(8, 8);
            this._groupBoxAction.Name = "_groupBoxAction";
            this._groupBoxAction.Size = new System.Drawing.Size(463, 131);
            this._groupBoxAction.TabIndex = 0;
            this._groupBoxAction.TabStop = false;
            this._groupBoxAction.Text = "Action";
            // 
            // _checkBoxComplete
            // 
            this._checkBoxComplete.Location = new System.Drawing.Point(30, 44);
            this._checkBoxComplete.Name = "_checkBoxComplete";
            this._checkBoxComplete.Size = new System.Drawing.Size(110, 24);
            this._checkBoxComplete.TabIndex = 2;
            this._checkBoxComplete.Text = "&Complete";

            // 
            // _buttonBrowse
            // 
            this._buttonBrowse.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this._buttonBrowse.FlatStyle = FlatStyle.System;
            this._buttonBrowse.Location = new System.Drawing.Point(372, 105);
            this._buttonBrowse.Name = "_buttonBrowse";
            this._buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this._buttonBrowse.TabIndex = 5;
            this._buttonBrowse.Text = "Bro&wse";
            this._buttonBrowse.Click += new System.EventHandler(this._buttonBrowse_Click);
            // 
            // _textBoxPath
            // 
            this._textBoxPath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this._textBoxPath.Location = new System.Drawing.Point(108, 105);
            this._textBoxPath.Name = "_textBoxPath";
            this._textBoxPath.Size = new System.Drawing.Size(256, 20);
            this._textBoxPath.TabIndex = 4;
            // 
            // _radioButtonRestore
            // 
            this._radioButtonRestore.FlatStyle = FlatStyle.System;
            this._radioButtonRestore.Location = new System.Drawing.Point(11, 72);
            this._radioButtonRestore.Name = "_radioButtonRestore";
            this._radioButtonRestore.Size = new System.Drawing.Size(129, 24);
            this._radioButtonRestore.TabIndex = 1;
            this._radioButtonRestore.Text = "&Restore";
            this._radioButtonRestore.CheckedChanged += new System.EventHandler(this._radioButtonRestore_CheckedChanged);
            // 
            // _radioButtonBackup
            // 
            this._radioButtonBackup.Checked = true;
            this._radioButtonBackup.FlatStyle = FlatStyle.System;
            this._radioButtonBackup.Location = new System.Drawing.Point(11, 19);
            this._radioButtonBackup.Name = "_radioButtonBackup";
            this._radioButtonBackup.Size = new System.Drawing.Size(129, 24);
            this._radioButtonBackup.TabIndex = 0;
            this._radioButtonBackup.TabStop = true;
            this._radioButtonBackup.Text = "&Backup";
            this._radioButtonBackup.CheckedChanged += new System.EventHandler(this._radioButtonBackup_CheckedChanged);
            // 
            // _labelPath
            // 
            this._labelPath.FlatStyle = FlatStyle.System;
            this._labelPath.Location = new System.Drawing.Point(8, 105);
            this._labelPath.Name = "_labelPath";
            this._labelPath.Size = new System.Drawing.Size(94, 23);
            this._labelPath.TabIndex = 3;
            this._labelPath.Text = "&Path";
            this._labelPath.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._buttonCancel.DialogResult = DialogResult.Cancel;
            this._buttonCancel.FlatStyle = FlatStyle.System;
            this._buttonCancel.Location = new System.Drawing.Point(383, 417);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 4;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _buttonOK
            // 
            this._buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._buttonOK.DialogResult = DialogResult.OK;
            this._buttonOK.FlatStyle = FlatStyle.System;
            this._buttonOK.Location = new System.Drawing.Point(300, 417);
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.Size = new System.Drawing.Size(75, 23);
            this._buttonOK.TabIndex = 3;
            this._buttonOK.Text = "OK";
            this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this._progressBar.Location = new System.Drawing.Point(8, 40);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(447, 16);
            this._progressBar.TabIndex = 1;
            // 
            // _groupBoxProgress
            // 
            this._groupBoxProgress.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this._groupBoxProgress.Controls.Add(this._labelProgress);
            this._groupBoxProgress.Controls.Add(this._progressBar);
            this._groupBoxProgress.FlatStyle = FlatStyle.System;
            this._groupBoxProgress.Location = new System.Drawing.Point(8, 145);
            this._groupBoxProgress.Name = "_groupBoxProgress";
            this._groupBoxProgress.Size = new System.Drawing.Size(463, 64);
            this._groupBoxProgress.TabIndex = 1;
            this._groupBoxProgress.TabStop = false;
            this._groupBoxProgress.Text = "Progress";
            // 
            // _labelProgress
            // 
            this._labelProgress.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this._labelProgress.FlatStyle = FlatStyle.System;
            this._labelProgress.Location = new System.Drawing.Point(8, 24);
            this._labelProgress.Name = "_labelProgress";
            this._labelProgress.Size = new System.Drawing.Size(447, 16);
            this._labelProgress.TabIndex = 0;
            // 
            // _groupBoxResults
            // 
            this._groupBoxResults.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this._groupBoxResults.Controls.Add(this._textBoxResults);
            this._groupBoxResults.FlatStyle = FlatStyle.System;
            this._groupBoxResults.Location = new System.Drawing.Point(8, 215);
            this._groupBoxResults.Name = "_groupBoxResults";
            this._groupBoxResults.Size = new System.Drawing.Size(463, 194);
            this._groupBoxResults.TabIndex = 2;
            this._groupBoxResults.TabStop = false;
            this._groupBoxResults.Text = "Results";
            // 
            // _textBoxResults
            // 
            this._textBoxResults.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this._textBoxResults.Font = new System.Drawing.Font("Courier New", 8.25F, FontStyle.Regular,
                                                                GraphicsUnit.Point,
                                                                ((byte)(0)));
            this._textBoxResults.Location = new System.Drawing.Point(8, 16);
            this._textBoxResults.Multiline = true;
            this._textBoxResults.Name = "_textBoxResults";
            this._textBoxResults.ReadOnly = true;
            this._textBoxResults.ScrollBars = ScrollBars.Both;
            this._textBoxResults.Size = new System.Drawing.Size(447, 170);
            this._textBoxResults.TabIndex = 0;
            this._textBoxResults.WordWrap = false;
            // 
            // BackupForm
            // 
            this.AcceptButton = this._buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new System.Drawing.Size(479, 446);
            this.Controls.Add(this._buttonOK);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._groupBoxAction);
            this.Controls.Add(this._groupBoxProgress);
            this.Controls.Add(this._groupBoxResults);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(312, 304);
            this.Name = "BackupForm";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Backup / Restore Data";
            this.Load += new System.EventHandler(this.BackupForm_Load);
            this._groupBoxAction.ResumeLayout(false);
            this._groupBoxAction.PerformLayout();
            this._groupBoxProgress.ResumeLayout(false);
            this._groupBoxResults.ResumeLayout(false);
            this._groupBoxResults.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion Windows Form Designer generated code

        #region Entrance

        /// <summary>
        /// Windows Forms and the folder browser dialog need a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                BuildType.UtilityApplicationOverrideProduct(IniFile.GetBaseInstall(IniFile.GetBaseRegFilename()));

                // Read before any UI exists, so a failure in SetApplicationInfo can stay silent.
                bool isSilent = XwCommandLine.Contains(ParameterID.Silent);

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                string sErr;
                // On failure the exit code is -1 and Main returns; the finally block still calls
                // Exit.
                if (ApplicationData.SetApplicationInfo(ApplicationEnum.Backup,
                                                       SystemInformation.ComputerName, out sErr) == false)
                {
                    if (isSilent == false)
                    {
                        MessageBoxOld.WarningNoParent(sErr);
                    }
                    Environment.ExitCode = -1;
                    return;
                }

                BackupController controller = new BackupController();
                if (controller.Initialize(Application.StartupPath, isSilent, out sErr) == false)
                {
                    // From here on, the controller's own Silent parameter decides, not the raw
                    // command-line flag.
                    if (controller.Params.Silent == false)
                    {
                        MessageBoxOld.WarningNoParent(sErr);
                    }
                    Environment.ExitCode = -1;
                }

                // silent mode
                if (controller.Params.Silent)
                {
                    // The form is never created in this branch, so none of the form callbacks are
                    // assigned to the controller.
                    if (controller.DoOK(true) == false)
                    {
                        Environment.ExitCode = -1;
                    }
                    return;
                }

                // not silent - show dialog
                using (BackupForm form = new BackupForm())
                {
                    // Callbacks and the Idle hook must be in place before Application.Run starts
                    // the message loop.
                    form.Initialize(controller);
                    Application.Run(form);
                }
            }
            finally
            {
                ApplicationData.Exit();
            }
        }

        /// <summary>
        /// Copies the controller's parameters into the controls and always returns true. For
        /// example, Params.Backup false checks Restore and hides the Complete checkbox.
        /// </summary>
        public bool Initialize(BackupController controller)
        {
            _controller = controller;

            _controller.InitProgressFunction = InitProgress;
            _controller.IncrementProgressFunction = IncrementProgress;
            _controller.AskYesNoFunction = AskYesNo;
            _controller.DisplayParametersFunction = DisplayParameters;

            _radioButtonRestore.Checked = !_controller.Params.Backup;
            _radioButtonBackup.Checked = _controller.Params.Backup;
            // Called explicitly because CheckedChanged does not fire when a value stays the same,
            // such as Backup staying at its designer default of true.
            BackupRestoreChanged();
            _checkBoxComplete.Checked = _controller.Params.Complete;
            // Locks the mode and the complete flag, so only the path can still be changed.
            if (_controller.Params.ForceCompleteRestore)
            {
                _radioButtonBackup.Enabled = false;
                _radioButtonRestore.Enabled = false;
                _checkBoxComplete.Enabled = false;
            }

            // setup path textbox
            if (_controller.Params.BackupPath != null)
            {
                _textBoxPath.Text = _controller.Params.BackupPath;
                // A preset path triggers AutoRun once the message loop goes idle, which is after
                // the form is shown.
                Application.Idle += AutoRun;
            }
            else
            {
                // Default target is a new folder under c:\ named with a sortable timestamp of the
                // current time.
                _textBoxPath.Text = Path.Combine("c:\\", "ixrerio_backup_" + SysFormat.DateTimeSortable(DateTime.Now));
            }

            return true;
        }

        /// <summary>
        /// Idle fires repeatedly, so the handler unsubscribes first and runs only once. Exceptions
        /// are swallowed and the form stays open.
        /// </summary>
        private void AutoRun(Object sender, EventArgs e)
        {
            Application.Idle -= AutoRun;

            try
            {
                if (DoOK(true))
                {
                    Close();
                }
            }
            catch
            {
            }
        }

        #endregion

        #region ControllerSupport

        private bool AskYesNo(string question, string caption)
        {
            // Shows the question with this form as owner; the result is true only for Yes.
            DialogResult result = MessageBoxOld.YesNoQuestion(this, question);
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Limits repaint and message pumping to once per 500 ms. For example, calls at 0, 200 and
        /// 600 ms repaint only at 0 and 600. DoEvents keeps the window responsive while long work
        /// runs on the UI thread.
        /// </summary>
        private void TestForUpdate()
        {
            DateTime current = DateTime.Now;
            if (current.Subtract(_lastUpdate).TotalMilliseconds >= 500)
            {
                Update();
                _lastUpdate = current;
                Application.DoEvents();
            }
        }

        private void InitProgress(string text, int max)
        {
            // Value is reset before Maximum changes, so each phase starts from an empty bar.
            _progressBar.Value = 0;
            _labelProgress.Text = text;
            _progressBar.Maximum = max;

            TestForUpdate();
        }

        private void IncrementProgress(string text)
        {
            _labelProgress.Text = text;
            _progressBar.Increment(1);
            // The label repaints on every increment, even when TestForUpdate skips the full
            // repaint.
            _labelProgress.Update();

            TestForUpdate();
        }

        private void DisplayParameters(string resultsText)
        {
            _textBoxResults.Clear();
            _textBoxResults.AppendText(resultsText);
        }

        #endregion ControllerSupport

        #region OK / Disable / Restore controls

        /// <summary>
        /// Records only controls that were enabled, so EnableControls later leaves already-disabled
        /// ones, such as those locked by ForceCompleteRestore, disabled.
        /// </summary>
        private static void DisableOneControl(
            Control control,
            List<Control> list)
        {
            if (control.Enabled)
            {
                list.Add(control);
                control.Enabled = false;
            }
        }

        private List<Control> DisableControls()
        {
            List<Control> controls = new List<Control>();

            DisableOneControl(_radioButtonBackup, controls);
            DisableOneControl(_radioButtonRestore, controls);
            DisableOneControl(_checkBoxComplete, controls);
            DisableOneControl(_textBoxPath, controls);
            DisableOneControl(_buttonBrowse, controls);
            DisableOneControl(_buttonOK, controls);
            DisableOneControl(_buttonCancel, controls);

            return controls;
        }

        private static void EnableControls(List<Control> controls)
        {
            foreach (Control ctrl in controls)
            {
                ctrl.Enabled = true;
            }
        }

        /// <summary>
        /// After success the OK button is hidden and Cancel reads Close; after failure OK reads
        /// Retry so the user can run again.
        /// </summary>
        private void ChangeButtons(bool isClose)
        {
            if (isClose == true)
            {
                _buttonOK.Hide();
                _buttonCancel.Text = RS.CLOSE;
            }
            else
            {
                _buttonOK.Text = RS.RETRY;
                _buttonOK.Show();
                _buttonCancel.Text = RS.CANCEL;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// For a backup this follows the checkbox. For a restore it is inferred from whether the
        /// chosen folder has a "software" subfolder. Any exception from the path yields false.
        /// </summary>
        private bool IsComplete
        {
            get
            {
                if (_radioButtonBackup.Checked == true)
                {
                    return _checkBoxComplete.Checked;
                }

                try
                {
                    // it is a complete restore if it has a software directory
                    return Directory.Exists(Path.Combine(_textBoxPath.Text, "software"));
                }
                catch
                {
                    return false;
                }
            }
        }

        private void BackupRestoreChanged()
        {
            if (_radioButtonBackup.Checked == true)
            {
                _checkBoxComplete.Show();
            }
            else
            {
                _checkBoxComplete.Hide();
            }
        }

        private bool DoOK(bool auto)
        {
            // Repaints before the long operation so the screen matches the current state.
            Update();

            List<Control> controls = DisableControls();

            bool success = false;
            // With neither mode checked the controller is not called and the result stays false.
            if (_radioButtonBackup.Checked == true ||
                _radioButtonRestore.Checked == true)
            {
                success = _controller.DoOK(_radioButtonBackup.Checked, IsComplete, _textBoxPath.Text, auto);
            }
            if (success == false)
            {
                // On failure, focus moves to the results box, where the controller's messages are
                // displayed.
                _textBoxResults.Focus();
            }

            EnableControls(controls);

            ChangeButtons(success);

            return success;
        }

        #endregion

        #region Button Clicks

        private void BackupForm_Load(object sender, EventArgs e)
        {
            ReplaceLanguage();
        }

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            // The return value is not needed here; DoOK already updates the buttons.
            DoOK(false);
        }

        private void _radioButtonBackup_CheckedChanged(object sender, EventArgs e)
        {
            BackupRestoreChanged();
        }

        private void _radioButtonRestore_CheckedChanged(object sender, EventArgs e)
        {
            BackupRestoreChanged();
        }

        private void _buttonBrowse_Click(
            object sender,
            EventArgs e)
        {
            // The dialog description and new-folder option depend on the mode. Restore expects an
            // existing folder that holds the backup file.
            if (_radioButtonBackup.Checked == true)
            {
                _folderBrowser.ShowNewFolderButton = true;
                _folderBrowser.Description = RS.SELECT_THE_DIRECTORY_WHERE_YOU_WANT_YOUR_BACKUP_TO_BE_CREATEDDOT;
            }
            else if (_radioButtonRestore.Checked == true)
            {
                _folderBrowser.ShowNewFolderButton = false;
                _folderBrowser.Description = RS.SELECT_THE_DIRECTORY_WHERE_YOUR_BACKUP_FILE_0_EXISTSDOT(
                    "xwbackup.bak");
            }

            _folderBrowser.SelectedPath = _textBoxPath.Text;

            // The path text changes only when the dialog returns OK.
            if (_folderBrowser.ShowDialog(this) == DialogResult.OK)
            {
                _textBoxPath.Text = _folderBrowser.SelectedPath;
            }
        }

        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
