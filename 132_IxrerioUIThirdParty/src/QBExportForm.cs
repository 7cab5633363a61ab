/*
 * A fixed-size dialog that sends one estimate to a QuickBooks company file. The user picks the
 * company, the detail level, whether to transfer by item or by account, and a new or existing
 * customer and job. On load it reads the company list from locked profile data and selects the
 * company the estimate was last sent to, or else the default name; selecting a company opens a
 * connection held in _qbXmTrans and fills the customer and job choices from it. Connections and
 * list fetches run under ThirdPartyCancelForm through parameterless callbacks that return only
 * bool, so their inputs and error text pass through fields. OK validates the entries, copies them
 * into fields and runs DoExport under a ProgressForm; only if that task does not fail are the
 * mappings and company name written back and the dialog closed with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data.ThirdPartyApps;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ThirdParty;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ThirdParty
{
    // QB IMPLEMENTATION-RELATED
    /// <summary>
    /// Provides the user interface in which an estimate is exported to a QuickBooks file.
    /// </summary>
    public class QBExportForm : Xm8Form
    {
        #region Private Members

        /// <summary>
        /// The estimate being exported, set by Initialize and read from Load onward, so Initialize
        /// must be called before the form is shown.
        /// </summary>
        private EstData _estData;
        /// <summary>
        /// Company selected when the estimate has no stored QuickBooks company name; a null or
        /// empty value, or a name not in the list, leaves the inputs disabled after load.
        /// </summary>
        private string _defaultCompanyName; // company name of doc in the prefs.xml

        /// <summary>
        /// Every configured company, read by LoadCompaniesDoc; LoadCompanyDoc looks the selected
        /// name up here.
        /// </summary>
        private QBCompaniesDoc _companiesDoc;
        /// <summary>
        /// Replaced on each company selection; the detail and transfer-by handlers write into it
        /// directly, and its QBFilePath is the file DoSetupConnection opens.
        /// </summary>
        private QBCompanyDoc _companyDoc; // doc for the selected company

        /// <summary>
        /// Open connection to the selected company file, or null when not connected;
        /// CheckConnection creates one on demand, and it is disposed and cleared when another
        /// company is loaded and in Dispose.
        /// </summary>
        private QBXm8Transfer _qbXmTrans;
        /// <summary>
        /// Non-null only while an export runs from _okBtn_Click; qbCom_ExportProgressEvent checks
        /// it for null before reporting.
        /// </summary>
        private ProgressForm _progForm;
        /// <summary>
        /// Set from the don't-show-again box in account setup and saved to the estimate state after
        /// a successful export.
        /// </summary>
        private bool _dontShowMapWarning;

        /// <summary>
        /// Customer list last fetched by DoLoadCustomerCbx and handed to the customer picker; may
        /// be null or empty.
        /// </summary>
        private QBListObject[] _custList;
        /// <summary>
        /// True while LoadCompanyDoc sets the radio buttons from the company document, so
        /// _transferByChanged ignores those changes.
        /// </summary>
        private bool _loadingCompany;
        // hack: these strings are necessar to pass the estimate name to the thread...
        // in the thread we should have access to the controls
        private string _customerToLoadJobs;
        /// <summary>
        /// Error text from DoSetupConnection, DoLoadCustomerCbx and DoLoadJobCbx, which can only
        /// return bool; each caller clears it before showing its cancel form, then shows it and
        /// resets it to an empty string.
        /// </summary>
        private string _lastLoadErrorMessage;

        private Button _setupAcctsBtn;
        private GroupBox _detailGbx;
        private Button _okBtn;
        private Button _cancelBtn;
        private RadioButton _categoryRdb;
        private RadioButton _projectRdb;
        private RadioButton _itemRdb;
        private RadioButton _accountRdb;
        private RadioButton _phaseRdb;
        /// <summary>
        /// MaxLength 41 matches the truncation of the client name in LoadCompanyDoc.
        /// </summary>
        private TextBox _customerEdt;
        private GroupBox _transferByGbx;
        private RadioButton _existingCustomerRdb;
        private RadioButton _newCustomerRdb;
        private GroupBox _customerGbx;
        /// <summary>
        /// Items are QBListObject instances added by DoLoadJobCbx; PrepareForExport and
        /// SetCbxSelection cast them back.
        /// </summary>
        private ComboBox _jobCbx;
        private RadioButton _existingJobRdb;
        private RadioButton _newJobRdb;
        private GroupBox _jobGbx;
        private TextBox _jobEdt;
        private ComboBox _companiesCbx;
        private Label _companyLbl;
        /// <summary>
        /// Its Tag holds the chosen existing customer's QBListObject; PreExportCheck treats a null
        /// Tag as no selection.
        /// </summary>
        private SmartField _customerSF;
        private System.ComponentModel.Container components;

        /// <summary>
        /// These four are captured from the controls by PrepareForExport and passed by DoExport to
        /// DoEstimateExport; a null ID marks the New choice for that customer or job.
        /// </summary>
        private string _existCustID;
        private string _customerName;
        private string _existJobID;
        private string _jobName;

        #endregion

        #region Construction

        /// <summary>
        /// Constructs a <see cref="QBExportForm"/> instance.
        /// </summary>
        public QBExportForm()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            base.ReplaceLanguage();
        }

        /// <summary>
        /// Initializes the <see cref="QBExportForm"/> instance.
        /// </summary>
        /// <param name="estData">The <see cref="EstData"/> that is being transferred.</param>
        public void Initialize([NotNull] EstData estData)
        {
            // Falls back to the company name stored in the estimate's state.
            Initialize(estData, estData.Xm8State.ThirdParty.QBCompany);
        }

        /// <summary>
        /// Initializes the <see cref="QBExportForm"/> instance.
        /// </summary>
        /// <param name="estData">The <see cref="EstData"/> that is being transferred.</param>
        /// <param name="qbDefaultCompanyName">The default QuickBooks company name.</param>
        public void Initialize(EstData estData, string qbDefaultCompanyName)
        {
            // DoSetupConnection and DoExport later read this state back through Xm8State.
            base.Initialize(estData.Xm8State);
            _estData = estData;
            _defaultCompanyName = qbDefaultCompanyName;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // If there was a communication object, dispose it too.
            // (Placed here in case an exception occurs.)
            if (_qbXmTrans != null)
                _qbXmTrans.Dispose();

            // Only the designer container depends on disposing; the connection above is released
            // on either path.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Form Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(QBExportForm));
            this._setupAcctsBtn = new System.Windows.Forms.Button();
            this._detailGbx = new System.Windows.Forms.GroupBox();
            this._phaseRdb = new System.Windows.Forms.RadioButton();
            this._categoryRdb = new System.Windows.Forms.RadioButton();
            this._projectRdb = new System.Windows.Forms.RadioButton();
            this._okBtn = new System.Windows.Forms.Button();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._transferByGbx = new System.Windows.Forms.GroupBox();
            this._itemRdb = new System.Windows.Forms.RadioButton();
            this._accountRdb = new System.Windows.Forms.RadioButton();
            this._customerEdt = new System.Windows.Forms.TextBox();
            this._existingCustomerRdb = new System.Windows.Forms.RadioButton();
            this._newCustomerRdb = new System.Windows.Forms.RadioButton();
            this._customerGbx = new System.Windows.Forms.GroupBox();
            this._customerSF = new Core.UI.Extended.SmartField();
            this._jobGbx = new System.Windows.Forms.GroupBox();
            this._jobEdt = new System.Windows.Forms.TextBox();
            this._existingJobRdb = new System.Windows.Forms.RadioButton();
            this._newJobRdb = new System.Windows.Forms.RadioButton();
            this._jobCbx = new System.Windows.Forms.ComboBox();
            this._companiesCbx = new System.Windows.Forms.ComboBox();
            this._companyLbl = new System.Windows.Forms.Label();
            this._detailGbx.SuspendLayout();
            this._transferByGbx.SuspendLayout();
            this._customerGbx.SuspendLayout();
            this._jobGbx.SuspendLayout();
            this.SuspendLayout();
            // 
            // _setupAcctsBtn
            // 
            this._setupAcctsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._setupAcctsBtn.Location = new System.Drawing.Point(162, 92);
            this._setupAcctsBtn.Name = "_setupAcctsBtn";
            this._setupAcctsBtn.Size = new System.Drawing.Size(88, 30);
            this._setupAcctsBtn.TabIndex = 2;
            this._setupAcctsBtn.Text = "Account &Setup";
            this._setupAcctsBtn.Click += new System.EventHandler(this._setupAcctsBtn_Click);
            // 
            // _detailGbx
            // 
            this._detailGbx.Controls.Add(this._phaseRdb);
            this._detailGbx.Controls.Add(this._categoryRdb);
            this._detailGbx.Controls.Add(this._projectRdb);
            this._detailGbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._detailGbx.Location = new System.Drawing.Point(8, 38);
            this._detailGbx.Name = "_detailGbx";
            this._detailGbx.Size = new System.Drawing.Size(244, 42);
            this._detailGbx.TabIndex = 0;
            this._detailGbx.TabStop = false;
            this._detailGbx.Text = "Detail Level";
            // 
            // _phaseRdb
            // 
            this._phaseRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._phaseRdb.Location = new System.Drawing.Point(156, 14);
            this._phaseRdb.Name = "_phaseRdb";
            this._phaseRdb.Size = new System.Drawing.Size(62, 24);
            this._phaseRdb.TabIndex = 2;
            this._phaseRdb.Text = "P&hase";
            this._phaseRdb.CheckedChanged += new System.EventHandler(this._detailChanged);
            // 
            // _categoryRdb
            // 
            this._categoryRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._categoryRdb.Location = new System.Drawing.Point(78, 14);
            this._categoryRdb.Name = "_categoryRdb";
            this._categoryRdb.Size = new System.Drawing.Size(72, 24);
            this._categoryRdb.TabIndex = 1;
            this._categoryRdb.Text = "&Category";
            this._categoryRdb.CheckedChanged += new System.EventHandler(this._detailChanged);
            // 
            // _projectRdb
            // 
            this._projectRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._projectRdb.Location = new System.Drawing.Point(6, 14);
            this._projectRdb.Name = "_projectRdb";
            this._projectRdb.Size = new System.Drawing.Size(66, 24);
            this._projectRdb.TabIndex = 0;
            this._projectRdb.Text = "&Project";
            this._projectRdb.CheckedChanged += new System.EventHandler(this._detailChanged);
            // 
            // _okBtn
            // 
            this._okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._okBtn.Location = new System.Drawing.Point(89, 285);
            this._okBtn.Name = "_okBtn";
            this._okBtn.Size = new System.Drawing.Size(75, 23);
            this._okBtn.TabIndex = 5;
            this._okBtn.Text = "OK";
            this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelBtn.Location = new System.Drawing.Point(174, 285);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(75, 23);
            this._cancelBtn.TabIndex = 6;
            this._cancelBtn.Text = "Cancel";
            // 
            // _transferByGbx
            // 
            this._transferByGbx.Controls.Add(this._itemRdb);
            this._transferByGbx.Controls.Add(this._accountRdb);
            this._transferByGbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._transferByGbx.Location = new System.Drawing.Point(8, 86);
            this._transferByGbx.Name = "_transferByGbx";
            this._transferByGbx.Size = new System.Drawing.Size(144, 42);
            this._transferByGbx.TabIndex = 1;
            this._transferByGbx.TabStop = false;
            this._transferByGbx.Text = "Transfer By";
            // 
            // _itemRdb
            // 
            this._itemRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._itemRdb.Location = new System.Drawing.Point(78, 14);
            this._itemRdb.Name = "_itemRdb";
            this._itemRdb.Size = new System.Drawing.Size(62, 24);
            this._itemRdb.TabIndex = 1;
            this._itemRdb.Text = "&Item";
            this._itemRdb.CheckedChanged += new System.EventHandler(this._transferByChanged);
            // 
            // _accountRdb
            // 
            this._accountRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._accountRdb.Location = new System.Drawing.Point(6, 14);
            this._accountRdb.Name = "_accountRdb";
            this._accountRdb.Size = new System.Drawing.Size(68, 24);
            this._accountRdb.TabIndex = 0;
            this._accountRdb.Text = "&Account";
            this._accountRdb.CheckedChanged += new System.EventHandler(this._transferByChanged);
            // 
            // _customerEdt
            // 
            this._customerEdt.Location = new System.Drawing.Point(72, 16);
            this._customerEdt.MaxLength = 41;
            this._customerEdt.Name = "_customerEdt";
            this._customerEdt.Size = new System.Drawing.Size(168, 21);
            this._customerEdt.TabIndex = 9;
            // 
            // _existingCustomerRdb
            // 
            this._existingCustomerRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._existingCustomerRdb.Location = new System.Drawing.Point(6, 38);
            this._existingCustomerRdb.Name = "_existingCustomerRdb";
            this._existingCustomerRdb.Size = new System.Drawing.Size(62, 24);
            this._existingCustomerRdb.TabIndex = 3;
            this._existingCustomerRdb.Text = "&Existing";
            this._existingCustomerRdb.CheckedChanged += new System.EventHandler(this._customerRdb_CheckedChanged);
            // 
            // _newCustomerRdb
            // 
            this._newCustomerRdb.Checked = true;
            this._newCustomerRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._newCustomerRdb.Location = new System.Drawing.Point(6, 14);
            this._newCustomerRdb.Name = "_newCustomerRdb";
            this._newCustomerRdb.Size = new System.Drawing.Size(64, 24);
            this._newCustomerRdb.TabIndex = 2;
            this._newCustomerRdb.TabStop = true;
            this._newCustomerRdb.Text = "&New";
            this._newCustomerRdb.CheckedChanged += new System.EventHandler(this._customerRdb_CheckedChanged);
            // 
            // _customerGbx
            // 
            this._customerGbx.Controls.Add(this._customerSF);
            this._customerGbx.Controls.Add(this._existingCustomerRdb);
            this._customerGbx.Controls.Add(this._newCustomerRdb);
            this._customerGbx.Controls.Add(this._customerEdt);
            this._customerGbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._customerGbx.Location = new System.Drawing.Point(8, 134);
            this._customerGbx.Name = "_customerGbx";
            this._customerGbx.Size = new System.Drawing.Size(244, 68);
            this._customerGbx.TabIndex = 11;
            this._customerGbx.TabStop = false;
            this._customerGbx.Text = "Customer";
            // 
            // _customerSF
            // 
            this._customerSF.AllowAllSpecialChars = false;
            this._customerSF.AllowedSpecialChars = new char[0];
            this._customerSF.AllowLetters = false;
            this._customerSF.AllowNumbers = false;
            this._customerSF.AvailableFields = new string[0];
            this._customerSF.BackColor = System.Drawing.SystemColors.Window;
            this._customerSF.LastChangeFromAutoComplete = false;
            this._customerSF.Location = new System.Drawing.Point(72, 40);
            this._customerSF.Name = "_customerSF";
            this._customerSF.SetFocusAfterClick = false;
            this._customerSF.Size = new System.Drawing.Size(168, 21);
            this._customerSF.TabIndex = 10;
            this._customerSF.SmartListClick += new Core.UI.Extended.SmartField.SmartListClickEvent(this._customerSF_SmartListClick);
            this._customerSF.KeyDown += new System.Windows.Forms.KeyEventHandler(this._customerSF_KeyDown);
            // 
            // _jobGbx
            // 
            this._jobGbx.Controls.Add(this._jobEdt);
            this._jobGbx.Controls.Add(this._existingJobRdb);
            this._jobGbx.Controls.Add(this._newJobRdb);
            this._jobGbx.Controls.Add(this._jobCbx);
            this._jobGbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._jobGbx.Location = new System.Drawing.Point(8, 208);
            this._jobGbx.Name = "_jobGbx";
            this._jobGbx.Size = new System.Drawing.Size(244, 68);
            this._jobGbx.TabIndex = 12;
            this._jobGbx.TabStop = false;
            this._jobGbx.Text = "Job";
            // 
            // _jobEdt
            // 
            this._jobEdt.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._jobEdt.Location = new System.Drawing.Point(72, 16);
            this._jobEdt.MaxLength = 41;
            this._jobEdt.Name = "_jobEdt";
            this._jobEdt.Size = new System.Drawing.Size(168, 21);
            this._jobEdt.TabIndex = 4;
            // 
            // _existingJobRdb
            // 
            this._existingJobRdb.Enabled = false;
            this._existingJobRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._existingJobRdb.Location = new System.Drawing.Point(6, 38);
            this._existingJobRdb.Name = "_existingJobRdb";
            this._existingJobRdb.Size = new System.Drawing.Size(62, 24);
            this._existingJobRdb.TabIndex = 12;
            this._existingJobRdb.Text = "&Existing";
            this._existingJobRdb.CheckedChanged += new System.EventHandler(this._jobRdb_CheckedChanged);
            // 
            // _newJobRdb
            // 
            this._newJobRdb.Checked = true;
            this._newJobRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._newJobRdb.Location = new System.Drawing.Point(6, 14);
            this._newJobRdb.Name = "_newJobRdb";
            this._newJobRdb.Size = new System.Drawing.Size(64, 24);
            this._newJobRdb.TabIndex = 11;
            this._newJobRdb.TabStop = true;
            this._newJobRdb.Text = "&New";
            this._newJobRdb.CheckedChanged += new System.EventHandler(this._jobRdb_CheckedChanged);
            // 
            // _jobCbx
            // 
            this._jobCbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._jobCbx.Enabled = false;
            this._jobCbx.Location = new System.Drawing.Point(72, 40);
            this._jobCbx.Name = "_jobCbx";
            this._jobCbx.Size = new System.Drawing.Size(168, 21);
            this._jobCbx.TabIndex = 11;
            // 
            // _companiesCbx
            // 
            this._companiesCbx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._companiesCbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._companiesCbx.Location = new System.Drawing.Point(68, 8);
            this._companiesCbx.Name = "_companiesCbx";
            this._companiesCbx.Size = new System.Drawing.Size(184, 21);
            this._companiesCbx.TabIndex = 13;
            this._companiesCbx.SelectedIndexChanged += new System.EventHandler(this._companiesCbx_SelectedIndexChanged);
            // 
            // _companyLbl
            // 
            this._companyLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._companyLbl.Location = new System.Drawing.Point(10, 8);
            this._companyLbl.Name = "_companyLbl";
            this._companyLbl.Size = new System.Drawing.Size(56, 20);
            this._companyLbl.TabIndex = 14;
            this._companyLbl.Text = "Company:";
            this._companyLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // QBExportForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(260, 316);
            this.Controls.Add(this._companyLbl);
            this.Controls.Add(this._companiesCbx);
            this.Controls.Add(this._jobGbx);
            this.Controls.Add(this._customerGbx);
            this.Controls.Add(this._transferByGbx);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this._okBtn);
            this.Controls.Add(this._detailGbx);
            this.Controls.Add(this._setupAcctsBtn);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QBExportForm";
            this.Text = "QuickBooks Communicate";
            this.Load += new System.EventHandler(this.QBExportForm_Load);
            this._detailGbx.ResumeLayout(false);
            this._transferByGbx.ResumeLayout(false);
            this._customerGbx.ResumeLayout(false);
            this._customerGbx.PerformLayout();
            this._jobGbx.ResumeLayout(false);
            this._jobGbx.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Events

        /// <summary>
        /// LoadData fills and selects the company, and that selection change in turn loads the
        /// company and connects.
        /// </summary>
        private void QBExportForm_Load(object sender, EventArgs e)
        {
            LoadData();            
        }

        /// <summary>
        /// Every selection change, including the one LoadData makes in code, reloads the company
        /// document and reconnects.
        /// </summary>
        private void _companiesCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCompanyDoc((string)_companiesCbx.SelectedItem);
        }

        private void _okBtn_Click(object sender, EventArgs e)
        {
            // Validation may open the connection and query QuickBooks for duplicate customer and
            // job names before anything is sent.
            if (!PreExportCheck())
                return;
            // Copies the control values into fields so that DoExport does not read the controls.
            if (!PrepareForExport())
                return;

            _progForm = new ProgressForm();
            _progForm.ShowInTaskbar = false;
            // Reset hands DoExport to the progress form, and ShowDialog blocks here until DoExport
            // closes that form, having marked it failed on a transfer error.
            _progForm.Reset(RS.XM_UI_QBCF_EXP_TO_QB, new System.Threading.ThreadStart(DoExport));
            _progForm.ShowDialog(this);
            // On success, an estimate with no mappings adopts the company's, and the warning
            // setting and company name are recorded before closing with OK. On failure the dialog
            // stays open so the user can try again.
            if (!_progForm.TaskFailed)
            {
                // set company name in estimate
                if (_estData.QBAccounts.IsDocEmpty)
                    _estData.QBAccounts = _companyDoc.QBAccounts;

                _estData.Xm8State.ThirdParty.QBDontShowMappingWarning = this.DontShowMapWarningAgain;
                _estData.QBAccounts.QBCompanyName = _companyDoc.Name;

                // tell base to close up with an OK dialog result
                DialogResult = DialogResult.OK; // DoEstimateExport has been answered in the _progForm.Reset()
            }

            // Disposed and cleared on both paths, which also stops qbCom_ExportProgressEvent from
            // reporting to it.
            _progForm.Dispose();
            _progForm = null;
        }

        /// <summary>
        /// Progress handler attached by DoExport. A non-empty status starts a new stage of max
        /// steps; otherwise the bar advances steps times. For example (3, null, 0) performs three
        /// single steps, and a steps value of 0 does nothing.
        /// </summary>
        private void qbCom_ExportProgressEvent(int steps, string status, int max)
        {
            // this event will report on the _progForm owned by this form
            if (_progForm != null)
            {
                if (!string.IsNullOrEmpty(status))
                {
                    // Invoke runs each call on the thread that owns the progress form's handle and
                    // waits for it to finish.
                    _progForm.Invoke(new Core.UI.ChangeStepCallBack(_progForm.ChangeStep), new object[2] { status, max });
                }
                else
                {
                    for (int i = 0; i < steps; i++)
                        _progForm.Invoke(new MethodInvoker(_progForm.PerformStep));
                }
            }
        }

        /// <summary>
        /// Opens the item or account mapping editor over the live connection. It edits the
        /// estimate's own mappings if there are any, else the company's defaults; only an OK result
        /// stores the edited document in the estimate and marks it changed.
        /// </summary>
        private void _setupAcctsBtn_Click(object sender, EventArgs e)
        {
            if (!CheckConnection())
                return;

            QBAccountsDoc qbAcctDoc;
            if (!_estData.QBAccounts.IsDocEmpty)
                qbAcctDoc = _estData.QBAccounts;
            else
                qbAcctDoc = _companyDoc.QBAccounts;
            using (QBAccountsForm dlg = new QBAccountsForm())
            {
                dlg.Initialize(qbAcctDoc, _qbXmTrans, _companyDoc.DetailLevel,
                    _companyDoc.TransferBy, _companyDoc.UseSalesTax, _estData.Xm8State);

                // The reminder comes before the mapping dialog; once its box is ticked it is
                // skipped for the rest of this dialog.
                if (!_dontShowMapWarning)
                {
                    using (DontShowAgainForm dsaForm = new DontShowAgainForm())
                    {
                        // The message names items or accounts to match the company's transfer
                        // mode.
                        string itemOrAcct = _companyDoc.TransferBy == QBCompanyDoc.TransferByEnum.ITEM
                            ? RS.XM_UI_QBCF_ITEM : RS.XM_UI_QBCF_ACCOUNT;

                        dsaForm.DontShowAgain = false;
                        dsaForm.Message = RS.XM_UI_QBEXP_ANY_CHANGES_MADE_TO_SETUP(itemOrAcct);
                        dsaForm.ShowDialog(this);
                        _dontShowMapWarning = dsaForm.DontShowAgain;
                    }
                }

                // Exceptions from the mapping dialog are reported rather than escaping the click
                // handler, and the estimate is then left as it was.
                try
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        _estData.QBAccounts = dlg.AccountsDoc;
                        _estData.QBAccounts.QBCompanyName = _companyDoc.Name;
                        _estData.Changed = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBoxOld.SeriousError(this, RS.XM_UI_QBEXP_INTERNAL_ERR_ACCT_FORM(ex.Message));
                }
            }
        }

        /// <summary>
        /// Each of the three buttons fires on both check and uncheck, so the handler reads which
        /// one is checked now rather than using the sender. It is not gated by _loadingCompany;
        /// during loading it writes back the value just read from the document.
        /// </summary>
        private void _detailChanged(object sender, EventArgs e)
        {
            if (_projectRdb.Checked)
                _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.PROJECT;
            else if (_categoryRdb.Checked)
                _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.CATEGORY;
            else if (_phaseRdb.Checked)
                _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.PHASE;
        }

        private void _transferByChanged(object sender, EventArgs e)
        {
            // LoadCompanyDoc sets the button text itself, so changes it makes are skipped here.
            if (_loadingCompany)
                return;

            // Any state other than item checked counts as account, since only these two buttons
            // share the group.
            if (_itemRdb.Checked)
            {
                SetSetupBtnText(true);
                _companyDoc.TransferBy = QBCompanyDoc.TransferByEnum.ITEM;
            }
            else
            {
                SetSetupBtnText(false);
                _companyDoc.TransferBy = QBCompanyDoc.TransferByEnum.ACCOUNT;
            }
        }

        private void _customerRdb_CheckedChanged(object sender, EventArgs e)
        {
            // Both customer buttons share this handler, and _newCustomerRdb decides.
            SetNewCustomer(_newCustomerRdb.Checked);
        }

        private void _jobRdb_CheckedChanged(object sender, EventArgs e)
        {
            SetNewJob(_newJobRdb.Checked);
        }

        /// <summary>
        /// The picker shows _custList with the current choice preselected. A confirmed pick stores
        /// the QBListObject in Tag and reloads jobs for its full name; cancel or no selection keeps
        /// the previous choice.
        /// </summary>
        private void _customerSF_SmartListClick(object sender)
        {
            using (QBCustomersSL sl = new QBCustomersSL())
            {
                sl.Initialize(0, _custList, (QBListObject)_customerSF.Tag);

                if (sl.ShowDialog(this) == DialogResult.OK)
                {
                    QBListObject obj = sl.SelectedCustomer;
                    if (obj != null)
                    {
                        _customerSF.Text = obj.FullName;
                        _customerSF.Tag = obj;
                        LoadJobCbx(obj.FullName);
                    }
                }
            }
        }

        private void _customerSF_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key in the field opens the picker instead of typing, so an existing customer can
            // only be chosen from the list.
            this._customerSF_SmartListClick(null);
        }

        #endregion

        #region Member Access

        /// <summary>
        /// Gets and sets the DontShowMapWarning setting.
        /// </summary>
        public bool DontShowMapWarningAgain
        {
            get { return _dontShowMapWarning; }
            set { _dontShowMapWarning = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks the user entry before an export is attempted.
        /// </summary>
        /// <returns>True if successful; False otherwise.</returns>
        private bool PreExportCheck()
        {
            // Checks run in a fixed order and stop at the first failure, each with its own
            // warning.
            bool existingCust = _existingCustomerRdb.Checked;
            // Stays false in the existing-customer branch; only CustomerExists sets it.
            bool habError = false;

            if (existingCust)
            {
                if (_customerSF.Tag == null)
                {
                    MessageBoxOld.Warning(this, RS.XM_UI_QBEXP_USE_EXIST_SEL_ONE);
                    return false;
                }
            }
            else
            {
                // The blank test trims, but CustomerExists gets the untrimmed text.
                if (_customerEdt.Text.Trim().Length == 0)
                {
                    MessageBoxOld.Warning(this, RS.XM_UI_QBEXP_USE_NEW_NAME_BLANK);
                    return false;
                }
                else if (CustomerExists(_customerEdt.Text, out habError))
                {
                    MessageBoxOld.Warning(this, RS.XM_UI_QBEXP_QB_CUST_EXISTS_CHANGE_NAME);
                    return false;
                }
            }
            // Reached when CustomerExists could not test the name; it or CheckConnection has
            // already shown a warning.
            if (habError)
                return false; // there was a communication error

            if (_existingJobRdb.Checked)
            {
                if (_jobCbx.SelectedIndex < 0)
                {
                    MessageBoxOld.Warning(this, RS.XM_UI_QBEXP_EXIST_JOB_SEL_ONE);
                    return false;
                }
            }
            else
            {
                if (_jobEdt.Text.Trim().Length == 0)
                {
                    MessageBoxOld.Warning(this, RS.XM_UI_QBEXP_NEW_JOB_NAME_BLANK);
                    return false;
                }
                else if (existingCust)
                {
                    // A new job name is compared with QuickBooks only under an existing customer;
                    // a new customer has no jobs there yet.
                    bool jobError;
                    QBListObject custObj = (QBListObject)_customerSF.Tag;
                    if (JobExists(_jobEdt.Text, custObj.FullName, out jobError))
                    {
                        MessageBoxOld.Warning(this, RS.XM_UI_QBEXP_JOB_EXISTS_QB);
                        return false;
                    }
                    // JobExists returns false on a communication error, so this test has to follow
                    // the duplicate test.
                    if (jobError) // there was a communication error
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tells if a job already exist with the given bullet-delimited path, or if a communication
        /// error occured.
        /// </summary>
        /// <param name="jobName">The job name to check for.</param>
        /// <param name="fullCustomerName">The full customer name to check in.</param>
        /// <param name="error">Returns with true if a communication error occurs.</param>
        /// <returns>True if the job exists, false if not or if a communication error occurs.</returns>
        private bool JobExists(string jobName, string fullCustomerName, out bool error)
        {
            // CheckConnection has already warned, so no further message is shown here.
            if (!CheckConnection())
            {
                error = true; // cannot be tested, so a communication error
                return false;
            }

            QBListObject[] jobList;
            string errorMessage;
            if (_qbXmTrans.GetJobList(fullCustomerName, out jobList, out errorMessage))
            {
                error = false;
                // A null or empty list means no match. Only entries at Sublevel 1 are compared, by
                // exact case-sensitive Name.
                if (jobList != null && jobList.Length > 0)
                {
                    foreach (QBListObject job in jobList)
                    {
                        if (job.Sublevel == 1 && job.Name == jobName)
                            return true;
                    }
                }
                return false;
            }

            error = true; // it means a connection error
            MessageBoxOld.Warning(this, RS.XM_UI_QBEXP_ERR_CONNECT_QB_NEW_JOB(errorMessage));
            return false;
        }

        /// <summary>
        /// Tells if a customer already exist with the given name, or if an error occurs
        /// when trying to access the customer list.
        /// </summary>
        /// <param name="customerName">The customer name to check for.</param>
        /// <param name="error">Returns with true if a communication error occurs.</param>
        /// <returns>True if the customer exists, false if not or if a communication error occurs.</returns>
        private bool CustomerExists(string customerName, out bool error)
        {
            // Starts false so the success paths need not set it.
            error = false;
            if (!CheckConnection())
            {
                error = true; // cannot be tested, so a communication error
                return false;
            }

            QBListObject[] custList;
            string errorMessage;
            if (_qbXmTrans.GetCustomerList(out custList, out errorMessage))
            {
                if (custList != null && custList.Length > 0)
                {
                    foreach (QBListObject cust in custList)
                    {
                        // Ordinal, case-sensitive equality on Name, so "Acme " with a trailing
                        // space does not match "Acme".
                        if (cust.Name == customerName)
                            return true;
                    }
                }
                return false;
            }

            // it means a connection error
            MessageBoxOld.Warning(this, RS.XM_UI_QBEXP_ERR_CONNECT_QB_NEW_CUST(errorMessage));
            error = true;
            return false;
        }
        
        /// <summary>
        /// Internally used to (re)establish a connection.
        /// </summary>
        /// <returns>True if successful; False otherwise.</returns>
        private bool CheckConnection()
        {
            // An existing connection is reused without being tested; only a null _qbXmTrans
            // triggers a new attempt.
            if (_qbXmTrans != null)
                return true;

            bool retVal;
            using (ThirdPartyCancelForm cancelForm = new ThirdPartyCancelForm())
            {
                // The cancel form runs DoSetupConnection. Any result but OK, whether a failed
                // setup or a user cancel, counts as not connected, and a specific message from the
                // setup is shown in place of the generic one.
                cancelForm.Initialize(new ThirdPartyCancelForm.StartEventHandler(DoSetupConnection),
                    RS.XM_UI_QBEXP_CONNECTING);
                cancelForm.Text = RS.XM_UI_QBA_CONNECT_QB;
                _lastLoadErrorMessage = "";
                retVal = true; // assume it connects
                if (cancelForm.ShowDialog(this) != DialogResult.OK)
                {
                    if (_lastLoadErrorMessage.Length > 0)
                    {
                        MessageBoxOld.Warning(this, _lastLoadErrorMessage);
                        _lastLoadErrorMessage = "";
                    }
                    else
                        MessageBoxOld.Warning(this, RS.XM_UI_QBEXP_NOT_CONNECT_QB_COMPANY);
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Needs _companyDoc to be set. On a failed Init it disposes the object and leaves
        /// _qbXmTrans null, so the next CheckConnection tries again; any error text goes to
        /// _lastLoadErrorMessage.
        /// </summary>
        private bool DoSetupConnection()
        {
            _qbXmTrans = new QBXm8Transfer(_companyDoc.QBFilePath);
            if (!_qbXmTrans.Init(this.Xm8State))
            {
                string lastErrMsg = _qbXmTrans.DisplayMsg;
                _qbXmTrans.Dispose();
                _qbXmTrans = null;
                if (lastErrMsg != null && lastErrMsg.Trim().Length > 0)
                    _lastLoadErrorMessage = RS.XM_UI_QBEXP_NOT_CONNECT_QB(lastErrMsg);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Must follow a passing PreExportCheck: the casts of _customerSF.Tag and
        /// _jobCbx.SelectedItem need a selection whenever an Existing button is checked. New names
        /// are passed untrimmed.
        /// </summary>
        private bool PrepareForExport()
        {
            if (!CheckConnection())
                return false;

            if (_existingCustomerRdb.Checked)
            {
                QBListObject cust = (QBListObject)_customerSF.Tag;
                _existCustID = cust.ObjectID;
                _customerName = cust.FullName;
            }
            else
            {
                _existCustID = null;
                _customerName = _customerEdt.Text;
            }
            if (_existingJobRdb.Checked)
            {
                QBListObject job = (QBListObject)_jobCbx.SelectedItem;
                _existJobID = job.ObjectID;
                _jobName = job.FullName;
            }
            else
            {
                _existJobID = null;
                _jobName = _jobEdt.Text;
            }
            return true;
        }

        private void DoExport() // thread
        {
            // Chooses the mappings by the same rule as _setupAcctsBtn_Click: the estimate's own if
            // present, otherwise the company's.
            QBAccountsDoc qbAcctDoc;
            if (!_estData.QBAccounts.IsDocEmpty)
                qbAcctDoc = _estData.QBAccounts;
            else
                qbAcctDoc = _companyDoc.QBAccounts;

            // Attached only for this call and removed afterwards, so a later export over the same
            // connection does not add a second subscription.
            _qbXmTrans.ExportProgressEvent += new ExportProgressEventHandler(qbCom_ExportProgressEvent);
            string errorMsg;
            if (!_qbXmTrans.DoEstimateExport(_estData, _companyDoc, qbAcctDoc, _customerName,
                _existCustID, _jobName, _existJobID, out errorMsg))
            {
                if (errorMsg != null && errorMsg.Trim().Length > 0)
                    MessageBoxOld.SeriousError(this, RS.XM_UI_QBEXP_ERR_XFR_EST_QB(errorMsg));
                else
                    MessageBoxOld.SeriousError(this, RS.XM_UI_QBEXP_ERR_XFR_EST_QB_NO_MSG);
                // Marking the task failed is what keeps _okBtn_Click from writing back to the
                // estimate and closing.
                _progForm.Invoke(new MethodInvoker(_progForm.SetTaskFailed));
            }
            _qbXmTrans.ExportProgressEvent -= new ExportProgressEventHandler(qbCom_ExportProgressEvent);
            // Usage is counted after every attempt, whether it succeeded or not.
            Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.QuickBooks, Xm8State.ProfileCode);
            // Closing the progress form ends its ShowDialog call in _okBtn_Click.
            _progForm.Invoke(new MethodInvoker(_progForm.Close));
        }

        #endregion

        #region Dialog Operations

        /// <summary>
        /// Loads the necessary data in the form.
        /// </summary>
        private void LoadData()
        {
            // If the company list cannot be read, the result is set to Cancel and nothing is
            // selected.
            if (LoadCompaniesDoc())
            {
                LoadCompaniesCbx();
                string estCompanyName = _estData.QBAccounts.QBCompanyName;
                // An estimate already sent to a company must go to that same company; if that name
                // is no longer configured, the inputs stay disabled and no company is loaded.
                if (!string.IsNullOrEmpty(estCompanyName))
                {
                    int index = _companiesCbx.Items.IndexOf(estCompanyName);
                    if (index < 0)
                    {
                        SetEnabled(false);
                        MessageBoxOld.SeriousError(this, RS.XM_UI_QBEXP_PREV_EST_COMPANY_NOT_FOUND);
                        return;
                    }
                    // SelectedIndex starts at -1, so setting it raises SelectedIndexChanged. For a
                    // list "A", "B" with name "B", index 1 is selected and "B" is loaded.
                    _companiesCbx.SelectedIndex = index;
                }
                else
                {
                    // No default name, or a default name missing from the list, leaves nothing
                    // selected and no company loaded, so the dialog is disabled.
                    int index = string.IsNullOrEmpty(_defaultCompanyName) ? -1 : _companiesCbx.Items.IndexOf(_defaultCompanyName);
                    if (index < 0)
                    {
                        SetEnabled(false);
                        MessageBoxOld.SeriousError(this, RS.XM_UI_QBEXP_DEF_COMPANY_NOT_FOUND);
                    }
                    else
                        _companiesCbx.SelectedIndex = index;
                }
            }
            else
                DialogResult = DialogResult.Cancel;            
        }

        /// <summary>
        /// Adds names in GetFirst/GetNext order, so combo indexes follow that walk.
        /// </summary>
        private void LoadCompaniesCbx()
        {
            QBCompanyDoc doc;
            bool go = _companiesDoc.GetFirst(out doc);
            while (go)
            {
                string name = doc.Name;
                _companiesCbx.Items.Add(name);
                go = _companiesDoc.GetNext(ref doc);
            }
        }

        /// <summary>
        /// Locks the QuickBooks setup profile data while reading it, then unlocks it whether the
        /// read succeeded, found nothing or found no companies. If the lock cannot be taken,
        /// nothing is read and no unlock is made.
        /// </summary>
        private bool LoadCompaniesDoc()
        {
            string[] lockedBy;
            if (!_estData.Xm8Tables.ProfileData.Lock(ProfileDataTypes.QuickBooksSetup, LockTypeEnum.Modify, null, out lockedBy))
            {
                MessageBoxOld.SeriousError(this, RS.XM_UI_QBEXP_QB_SETUP_DATA_IN_USE);
                return false;
            }

            bool success = true;
            _companiesDoc = new QBCompaniesDoc();
            XactDoc doc;
            //read the data
            if (!_estData.Xm8Tables.ProfileData.Get(ProfileDataTypes.QuickBooksSetup, out doc))
            {
                MessageBoxOld.Info(this, RS.XM_UI_QBEXP_MUST_SETUP_QB_BEFORE_XFR);
                success = false;
            }
            else
            {
                _companiesDoc.Assign(doc);
                // Missing data and an empty company list both give the same setup message.
                if (_companiesDoc.GetCount() == 0)
                {
                    MessageBoxOld.Info(this, RS.XM_UI_QBEXP_MUST_SETUP_QB_BEFORE_XFR);
                    success = false;
                }
            }
            _estData.Xm8Tables.ProfileData.Unlock(ProfileDataTypes.QuickBooksSetup);
            return success;
        }

        private bool LoadCompanyDoc(string companyName)
        {
            // Every exit below clears this flag again.
            _loadingCompany = true;
            // Drops the old connection so CheckConnection opens the new company's file.
            if (_qbXmTrans != null)
            {
                _qbXmTrans.Dispose();
                _qbXmTrans = null;
            }
            // A missing name or a failed connection disables the inputs, but the company combo
            // stays usable so another company can be chosen.
            if (!_companiesDoc.Get(companyName, out _companyDoc))
            {
                MessageBoxOld.Info(this, RS.XM_UI_QBEXP_COMP_NOT_FOUND(companyName));
                SetEnabled(false);
                _loadingCompany = false;
                return false;
            }
            if (!CheckConnection())
            {
                SetEnabled(false);
                _loadingCompany = false;
                return false;
            }
            SetEnabled(true);

            // If existing mappings were made for another company, the user can clear them, which
            // leaves an empty document and marks the estimate changed.
            if (!_estData.QBAccounts.IsDocEmpty)
            {
                string prevCompany = _estData.QBAccounts.QBCompanyName;
                if (!string.IsNullOrEmpty(prevCompany) && prevCompany != _companyDoc.Name)
                {
                    DialogResult dr = MessageBoxOld.YesNoQuestion(this,
                        RS.XM_UI_QBEXP_ACCT_ITEM_MAPPING_MAY_NOT_WORK_IN(prevCompany));
                    if (dr == DialogResult.Yes)
                    {
                        _estData.QBAccounts = new QBAccountsDoc();
                        _estData.Changed = true;
                    }
                }
            }

            // Setting Checked raises CheckedChanged only on a real change, so the button text is
            // set explicitly below. A detail level outside these three cases leaves the previous
            // button checked.
            switch (_companyDoc.DetailLevel)
            {
                case QBCompanyDoc.DetailLevelEnum.PROJECT: _projectRdb.Checked = true; break;
                case QBCompanyDoc.DetailLevelEnum.CATEGORY: _categoryRdb.Checked = true; break;
                case QBCompanyDoc.DetailLevelEnum.PHASE: _phaseRdb.Checked = true; break;
            }
            if (_companyDoc.TransferBy == QBCompanyDoc.TransferByEnum.ITEM)
            {
                _itemRdb.Checked = true;
                SetSetupBtnText(true);
            }
            else
            {
                _accountRdb.Checked = true;
                SetSetupBtnText(false);
            }
            // Defaults: the project code becomes the new job name, and the client name becomes the
            // new customer name.
            _jobEdt.Text = _estData.Info.ProjCode;
            string custName = _estData.Contacts.Client.Name;
            // Cut to the edit box's 41-character limit; a 50-character name keeps its first 41.
            if (custName.Length > 41)
                custName = custName.Substring(0, 41);
            _customerEdt.Text = custName;

            // May preselect the estimate's known customer and load its jobs.
            LoadCustomerCbx();

            _loadingCompany = false;
            return true;
        }

        /// <summary>
        /// Switches every input except the company combo and Cancel. Enabling turns on both the
        /// edit boxes and the pickers, so the new/existing pairing is applied again afterwards to
        /// disable the unused side.
        /// </summary>
        private void SetEnabled(bool enabled)
        {
            _accountRdb.Enabled = enabled;
            _categoryRdb.Enabled = enabled;
            _customerSF.Enabled = enabled;
            _customerEdt.Enabled = enabled;
            _existingCustomerRdb.Enabled = enabled;
            _existingJobRdb.Enabled = enabled;
            _itemRdb.Enabled = enabled;
            _jobCbx.Enabled = enabled;
            _jobEdt.Enabled = enabled;
            _newCustomerRdb.Enabled = enabled;
            _newJobRdb.Enabled = enabled;
            _okBtn.Enabled = enabled;
            _phaseRdb.Enabled = enabled;
            _projectRdb.Enabled = enabled;
            _setupAcctsBtn.Enabled = enabled;
            if (enabled)
            {
                SetNewCustomer(_newCustomerRdb.Checked);
                SetNewJob(_newJobRdb.Checked);
            }
        }

        private void SetSetupBtnText(bool transferByItem)
        {
            if (transferByItem)
                _setupAcctsBtn.Text = RS.XM_UI_QBEXP_ITEM_SETUP;
            else
                _setupAcctsBtn.Text = RS.XM_UI_QBEXP_ACCT_SETUP;
        }

        /// <summary>
        /// A new customer forces New job and disables Existing job, since such a customer has no
        /// jobs yet. Checking _newJobRdb here raises its handler, which sets the job fields.
        /// </summary>
        private void SetNewCustomer(bool newCustomer)
        {
            if (newCustomer)
                _newJobRdb.Checked = true;
            _existingJobRdb.Enabled = !newCustomer;
            _customerSF.Enabled = !newCustomer;
            _customerEdt.Enabled = newCustomer;
        }

        private void SetNewJob(bool newJob)
        {
            // Exactly one of the job name box and the job list is enabled.
            _jobEdt.Enabled = newJob;
            _jobCbx.Enabled = !newJob;
        }

        /// <summary>
        /// Unlike CheckConnection, a non-OK result with no error text, such as a user cancel, shows
        /// nothing.
        /// </summary>
        private void LoadCustomerCbx()
        {
            if (!CheckConnection())
                return;

            using (ThirdPartyCancelForm cancelForm = new ThirdPartyCancelForm())
            {
                cancelForm.Initialize(new ThirdPartyCancelForm.StartEventHandler(DoLoadCustomerCbx),
                    RS.XM_UI_QBEXP_LOAD_CUST_SELE);
                cancelForm.Text = RS.XM_UI_QBEXP_CONNECT_QUICKBOOKS;
                _lastLoadErrorMessage = "";
                if (cancelForm.ShowDialog(this) != DialogResult.OK && _lastLoadErrorMessage.Length > 0)
                {
                    MessageBoxOld.Warning(this, _lastLoadErrorMessage);
                    _lastLoadErrorMessage = "";
                }
            }
        }

        /// <summary>
        /// Stores the fetched list for the picker, then looks for the customer whose ObjectID
        /// equals the client's stored QuickBooks ID. A match fills the field, loads its jobs and
        /// checks Existing; a blank or missing ID or no match checks New.
        /// </summary>
        private bool DoLoadCustomerCbx() // thread
        {
            string lastErrorMsg;
            QBListObject[] custList;
            if (_qbXmTrans.GetCustomerList(out custList, out lastErrorMsg))
            {
                _custList = custList;
                bool setExisting = false;
                if (_custList != null && _custList.Length > 0)
                {
                    string custID = _estData.Contacts.Client.QuickbooksID;
                    int len = _custList.Length;
                    if (custID != null && custID.Trim().Length > 0)
                    {
                        for (int i = 0; i < len; i++)
                        {
                            QBListObject cust = _custList[i];
                            if (cust.ObjectID == custID)
                            {
                                _customerSF.Text = cust.FullName;
                                _customerSF.Tag = cust;
                                LoadJobCbx(cust.FullName);
                                setExisting = true;
                                break;
                            }
                        }
                    }
                }

                // Checking a customer button raises _customerRdb_CheckedChanged, which sets the
                // customer and job fields to match.
                if (setExisting)
                    _existingCustomerRdb.Checked = true;
                else
                    _newCustomerRdb.Checked = true;
                return true;
            }
            _lastLoadErrorMessage = RS.XM_UI_QBEXP_NOT_RETREIVE_CUST_SEL_QB(lastErrorMsg);
            return false;
        }

        // hack: the job fill is threaded because it takes the most 
        private void LoadJobCbx(string fullCustomerName)
        {
            // DoLoadJobCbx takes no parameters, so the customer name is passed through this field,
            // set before the connection check.
            _customerToLoadJobs = fullCustomerName;
            if (!CheckConnection())
                return;

            using (ThirdPartyCancelForm cancelForm = new ThirdPartyCancelForm())
            {
                cancelForm.Initialize(new ThirdPartyCancelForm.StartEventHandler(DoLoadJobCbx), RS.XM_UI_QBEXP_LOADING_JOB_SEL);
                cancelForm.Text = RS.XM_UI_QBEXP_CONNECT_TO_QB;
                _lastLoadErrorMessage = "";
                // On a reported error the job choice falls back to New, since DoLoadJobCbx cleared
                // the list before the failed fetch.
                if (cancelForm.ShowDialog(this) != DialogResult.OK && _lastLoadErrorMessage.Length > 0)
                {
                    MessageBoxOld.Warning(this, _lastLoadErrorMessage);
                    _lastLoadErrorMessage = "";
                    _newJobRdb.Checked = true;
                }
            }
        }

        /// <summary>
        /// Clears the list first, so a failed fetch leaves it empty. It then adds the jobs and
        /// selects the one whose ObjectID matches the estimate's stored QuickBooks ID; a match
        /// checks Existing job, otherwise New.
        /// </summary>
        private bool DoLoadJobCbx() // thread
        {
            string customerName = _customerToLoadJobs;

            _jobCbx.Items.Clear();
            QBListObject[] jobs;
            string lastErrorMsg;
            if (_qbXmTrans.GetJobList(customerName, out jobs, out lastErrorMsg))
            {
                bool setExisting = false;
                if (jobs != null && jobs.Length > 0)
                {
                    _jobCbx.Items.AddRange(jobs);
                    setExisting = SetCbxSelection(_jobCbx, _estData.Info.QuickBooksID);
                }
                if (setExisting)
                    _existingJobRdb.Checked = true;
                else
                    _newJobRdb.Checked = true;
                return true;
            }
            _lastLoadErrorMessage = RS.XM_UI_QBEXP_COULD_NOT_RETRIEVE_JOB_SEL(lastErrorMsg);
            return false;
        }

        /// <summary>
        /// Linear search by ObjectID over items that must all be QBListObject. For IDs X, Y, Z and
        /// target Y, index 1 is selected and true returned. A null or blank target, or no match,
        /// sets the selection to -1 and returns false.
        /// </summary>
        private static bool SetCbxSelection(ComboBox cbx, string listIDToSelect)
        {
            if (listIDToSelect != null && listIDToSelect.Trim().Length > 0)
            {
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    QBListObject obj = (QBListObject)cbx.Items[i];
                    if (obj.ObjectID == listIDToSelect)
                    {
                        cbx.SelectedIndex = i;
                        return true;
                    }
                }
            }
            cbx.SelectedIndex = -1;
            return false;
        }

        #endregion
    }
}
