/*
 * Edits a QuickBooks company document: its name, company file path, detail level, transfer mode
 * and sales-tax codes. The form Load event runs LoadData, which reads _companyDoc, so Initialize
 * has to run before the form is shown. One connection object (_qbXmComm with _connectedPath) is
 * shared: CheckConnection reuses it, DoConnect replaces it, the tax and account lookups use it,
 * and Closing disposes it. Radio-button handlers, path validation and account setup write into the
 * document as the user works. OK validates, connection included, then copies the remaining fields.
 * Most option controls stay disabled until a connection succeeds on a form that is not read-only.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Core.Data.ThirdPartyApps;
using DevExpress.XtraEditors;

using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.ThirdParty;

using Core.UI;
using Ixrerio.UI.Low;
using Ixrerio.Data.Res;
using Ixrerio.Data.Contact;

namespace Ixrerio.UI.ThirdParty
{
	public partial class QBCompanyForm : Xm8Form
	{
		#region Members
		/// <summary>
		/// The document being edited. Detail level, transfer mode, sales tax, path and accounts are
		/// written into it by handlers as they change, not only when OK is pressed.
		/// </summary>
		private QBCompanyDoc _companyDoc;
		/// <summary>
		/// Open connection to the company file, or null when none is open; DoConnect disposes any
		/// earlier one before creating a new one.
		/// </summary>
		private QBXm8Com _qbXmComm;
		private bool _isDuplicate;
		private bool _isReadOnly = false;
		/// <summary>
		/// Names the company name may not take; null skips the uniqueness check.
		/// </summary>
		private List<string> _unusableNames;
		/// <summary>
		/// True only while ValidateFormContents runs. It makes DoConnect skip refreshing the
		/// controls on success and, on failure, ask whether to save anyway instead of only
		/// reporting an error.
		/// </summary>
		private bool _validating;
		/// <summary>
		/// Path that _qbXmComm was opened for. CheckConnection compares it with the document path,
		/// so a changed path forces a fresh connection.
		/// </summary>
		private string _connectedPath;
		#endregion
		
		#region Controls
		private OpenFileDialog _openFileDialog;
		private Label label1;
        private Label label2;
		private ButtonEdit _qbPath;
		private GroupBox groupBox1;
		private RadioButton _projectDetailRB;
		private GroupBox groupBox2;
		private RadioButton _salesTaxYesRB;
		private RadioButton _SalesTaxNoRB;
		private Label label3;
		private Label label4;
		private LookUpEdit _taxableEdit;
		private LookUpEdit _nonTaxableEdit;
		private Button _cancelBtn;
		private Button _okBtn;
		private Button _accountSetupBtn;
		private TextBox _qbCompanyName;
		private DataTable _taxTable;
		private DataColumn _taxNameCol;
		private DataColumn _taxDescCol;
		private DataColumn _taxTaxableCol;
        private RadioButton _categoryDetailRB;
        private Button _connectBtn;
        private RadioButton _divisionDetailRB;
        private GroupBox groupBox3;
        private RadioButton _accountRB;
        private RadioButton _itemRB;
		#endregion

		#region Constructor, Destructor, Dispose
		public QBCompanyForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ReplaceLanguage();
		}
		
		#endregion

		/// <summary>
		/// Stores the inputs for LoadData and the validation and enabling logic; nothing is read
		/// from them until the form loads.
		/// </summary>
		public void Initialize(QBCompanyDoc company, List<string> unusableNames, bool isDuplicate, bool isReadOnly, IXm8State xm8State)
		{
			base.Initialize(xm8State);
			_companyDoc = company;
			_isDuplicate = isDuplicate;
			_isReadOnly = isReadOnly;
			_unusableNames = unusableNames;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Misc
		private void LoadData()
		{
			_qbPath.Text = _companyDoc.QBFilePath;
            _qbCompanyName.Text = _companyDoc.Name;
            // A level matching no case leaves the designer default, Category, checked.
            QBCompanyDoc.DetailLevelEnum level = _companyDoc.DetailLevel;
            switch (level)
            {
                case QBCompanyDoc.DetailLevelEnum.PROJECT:
                    _projectDetailRB.Checked = true;
                    _categoryDetailRB.Checked = false;
                    _divisionDetailRB.Checked = false;
                    break;
                case QBCompanyDoc.DetailLevelEnum.CATEGORY:
                    _projectDetailRB.Checked = false;
                    _categoryDetailRB.Checked = true;
                    _divisionDetailRB.Checked = false;
                    break;
                case QBCompanyDoc.DetailLevelEnum.PHASE:
                    _projectDetailRB.Checked = false;
                    _categoryDetailRB.Checked = false;
                    _divisionDetailRB.Checked = true;
                    break;
            }
            // A value matching no case leaves the designer default, Account, checked.
            QBCompanyDoc.TransferByEnum transferBy = _companyDoc.TransferBy;
            switch (transferBy)
            {
                case QBCompanyDoc.TransferByEnum.ACCOUNT:
                    _accountRB.Checked = true;
                    _itemRB.Checked = false;
                    break;
                case QBCompanyDoc.TransferByEnum.ITEM:
                    _accountRB.Checked = false;
                    _itemRB.Checked = true;
                    break;
            }
			// Sales Tax
			if (_companyDoc.UseSalesTax)
			{
				_salesTaxYesRB.Checked = true;
				_SalesTaxNoRB.Checked = false;
				_taxableEdit.Enabled = true;
				_nonTaxableEdit.Enabled = true;
			}
			else
			{
				_salesTaxYesRB.Checked = false;
				_SalesTaxNoRB.Checked = true;
				_taxableEdit.Enabled = false;
				_nonTaxableEdit.Enabled = false;
			}
			// Seeds the lookup source with the two stored codes so both editors can show them
			// before any connection fills the full list; "true"/"false" go into the bool IsTaxable
			// column.
			_taxTable.Rows.Add(new object[] {_companyDoc.TaxableCode, "", "true"});
			_taxTable.Rows.Add(new object[] {_companyDoc.NonTaxableCode, "", "false"});

			// Set after the rows exist, so each code matches a key in the lookup table.
			_taxableEdit.Text = _companyDoc.TaxableCode;
			_nonTaxableEdit.Text = _companyDoc.NonTaxableCode;

			// Auto Connect if QB file is populated
			if (_companyDoc.QBFilePath.Length > 0)
			{
				// Uses the same route as the Connect button; the handler ignores its arguments.
				// Since _validating is false here, a success enables the controls through
				// SetFormFromConnection(true).
				this._connectBtn_Click(null, null);
			}
		}

		/// <summary>
		/// Checks in order: the name is non-blank, the name is unique, then a connection exists.
		/// The connection is tried only when the name passes, so a blank name never opens the
		/// connect dialog.
		/// </summary>
		bool ValidateFormContents()
		{
			_validating = true;
			bool ok = true;
			// Company Name
			string name = _qbCompanyName.Text.Trim();
			// The length is taken after Trim, so a name of only spaces counts as empty.
			if (name.Length == 0)
			{
				MessageBoxOld.Warning(this, RS.XM_UI_QBCF_ENTER_VALID_COMP_NAME);
				ok = false;
			}
			else
			{
                // List<string>.Contains uses ordinal equality, so "Acme" and "acme" are treated as
                // different names.
                if (_unusableNames != null && _unusableNames.Contains(name))
				{
					MessageBoxOld.Warning(this, RS.XM_UI_QBCF_ENTER_UNIQUE_NAME(name));
					ok = false;
				}
			}

            if (ok)
            {
                if (!CheckConnection())
                    ok = false;
            }

            _validating = false;
            return ok;
		}

		/// <summary>
		/// TransferBy is not set here because _itemRB_CheckedChanged keeps it current. If no detail
		/// radio is checked, the stored level stays unchanged.
		/// </summary>
		void SaveFormContents()
		{
			_companyDoc.Name = _qbCompanyName.Text;
			_companyDoc.QBFilePath = _qbPath.Text;
            if (_projectDetailRB.Checked)
            {
                _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.PROJECT;
            }
            else if (_categoryDetailRB.Checked)
            {
                _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.CATEGORY;
            }
            else if (_divisionDetailRB.Checked)
            {
                _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.PHASE;
            }
			// Sales Tax
			_companyDoc.UseSalesTax = _salesTaxYesRB.Checked;
			_companyDoc.TaxableCode = _taxableEdit.Text;
			_companyDoc.NonTaxableCode = _nonTaxableEdit.Text;
		}

		/// <summary>
		/// Rebuilds the tax list from QuickBooks. Rows are cleared first, so when the connection or
		/// the query fails the table is left empty, and the two seeded codes are gone.
		/// </summary>
		bool FillTaxTable()
		{
			_taxTable.Rows.Clear();

            if (!CheckConnection())
                return false;

			string errMsg = null;
            if (_qbXmComm.GetQBTaxes(_taxTable, out errMsg))
			{
				// Captions are read before PopulateColumns regenerates the column lists from the
				// table, then written back with widths 100, 200 and 150. The indexes 0 to 2 rely
				// on the table keeping its three columns.
				string c0 = _nonTaxableEdit.Properties.LookUpData.ListFields[0].Caption;
				string c1 = _nonTaxableEdit.Properties.LookUpData.ListFields[1].Caption;
				string c2 = _nonTaxableEdit.Properties.LookUpData.ListFields[2].Caption;

				_nonTaxableEdit.Properties.PopulateColumns();
				_taxableEdit.Properties.PopulateColumns();

				_nonTaxableEdit.Properties.LookUpData.ListFields[0].Caption = c0;
				_nonTaxableEdit.Properties.LookUpData.ListFields[0].Width = 100;
				_nonTaxableEdit.Properties.LookUpData.ListFields[1].Caption = c1;
				_nonTaxableEdit.Properties.LookUpData.ListFields[1].Width = 200;
				_nonTaxableEdit.Properties.LookUpData.ListFields[2].Caption = c2;
				_nonTaxableEdit.Properties.LookUpData.ListFields[2].Width = 150;

				_taxableEdit.Properties.LookUpData.ListFields[0].Caption = c0;
				_taxableEdit.Properties.LookUpData.ListFields[0].Width = 100;
				_taxableEdit.Properties.LookUpData.ListFields[1].Caption = c1;
				_taxableEdit.Properties.LookUpData.ListFields[1].Width = 200;
				_taxableEdit.Properties.LookUpData.ListFields[2].Caption = c2;
				_taxableEdit.Properties.LookUpData.ListFields[2].Width = 150;

				return true;
			}
			else
			{
				MessageBoxOld.SeriousError(this, RS.XM_UI_QBCF_NOT_LOAD_TAX_SEL(errMsg));
				return false;
			}
		}

		bool CheckConnection()
        {
            // Reuses an open connection to the same QuickBooks file. Otherwise it connects behind a
            // cancel dialog and reports success only when that dialog ends with OK.
            return (_qbXmComm != null && _connectedPath == _companyDoc.QBFilePath) || DoConnectWithCancel();
        }

        /// <summary>
        /// DoConnect is passed to the cancel dialog as the work to run. The result is true only
        /// when that dialog closes with OK.
        /// </summary>
        bool DoConnectWithCancel()
        {
            bool ok;
            using (ThirdPartyCancelForm f = new ThirdPartyCancelForm())
            {
                f.Initialize(DoConnect, RS.XM_UI_QBEXP_CONNECTING);
                f.Text = RS.XM_UI_QBA_CONNECT_QB;
                ok = f.ShowDialog(this) == DialogResult.OK;
            }
            return ok;
        }

        /// <summary>
        /// Only one connection is kept: any previous one is disposed before a new one is built for
        /// the document's current path.
        /// </summary>
        bool DoConnect()
        {
            if (_qbXmComm != null)
            {
                _qbXmComm.Dispose();
                _qbXmComm = null;
            }

            _qbXmComm = new QBXm8Com(_companyDoc.QBFilePath);
            if (_qbXmComm.Init())
            {
                // Recorded only on success, so CheckConnection can reuse this connection until the
                // path changes.
                _connectedPath = _companyDoc.QBFilePath;
                if (!_validating)
                {
                    SetFormFromConnection(true);
                }

                return true;
            }
            else
            {
                // Read before Dispose, because the object is released on the next line.
                string displayMgs = _qbXmComm.DisplayMsg;
                _qbXmComm.Dispose();
                _qbXmComm = null;

                string msg;
                // A blank or null display message falls back to the generic connect-failure text.
                if (displayMgs != null && displayMgs.Trim().Length > 0)
                {
                    msg = RS.XM_UI_QBCF_NOT_CONNECT_QB(displayMgs);
                }
                else
                {
                    msg = RS.XM_UI_QBCF_NOT_CONNECT_QB_COMP;
                }

                // During validation the user may accept saving without a connection. DoConnect
                // then returns true, and _qbXmComm is left null with the controls unchanged.
                if (_validating)
                {
                    msg += RS.XM_UI_QBCF_SAVE_AND_EXIT;
                    if (MessageBoxOld.OKCancelQuestion(this, msg) == DialogResult.OK)
                        return true;
                }
                else
                {
                    MessageBoxOld.SeriousError(this, msg);
                }

                SetFormFromConnection(false);
                return false;
            }
        }

        /// <summary>
        /// Read-only forms and failed connections disable every option control. Otherwise the
        /// sales-tax controls depend on the connection version and the document flag.
        /// </summary>
        void SetFormFromConnection(bool connected)
        {
            if (_isReadOnly || !connected)
            {
                _accountSetupBtn.Enabled = false;
                _categoryDetailRB.Enabled = false;
                _projectDetailRB.Enabled = false;
                _divisionDetailRB.Enabled = false;
                _salesTaxYesRB.Enabled = false;
                _SalesTaxNoRB.Enabled = false;
                _taxableEdit.Enabled = false;
                _nonTaxableEdit.Enabled = false;
                _itemRB.Enabled = false;
                _accountRB.Enabled = false;

            }
            else
            {
                _accountSetupBtn.Enabled = true;
                _categoryDetailRB.Enabled = true;
                _projectDetailRB.Enabled = true;
                _divisionDetailRB.Enabled = true;
                _itemRB.Enabled = true;
                _accountRB.Enabled = true;

                // With a VERSION_2_0 connection sales tax is forced off in the document, and its controls
                // stay disabled whatever was stored.
                if (_qbXmComm.Version == QBCom.VersionEnum.VERSION_2_0)
                {
                    _companyDoc.UseSalesTax = false;
                    _salesTaxYesRB.Checked = false;
                    _SalesTaxNoRB.Checked = true;
                    _salesTaxYesRB.Enabled = false;
                    _SalesTaxNoRB.Enabled = false;
                    _taxableEdit.Enabled = false;
                    _nonTaxableEdit.Enabled = false;
                }
                else
                {
                    _salesTaxYesRB.Enabled = true;
                    _SalesTaxNoRB.Enabled = true;
                    // The taxable and non-taxable editors follow the document's UseSalesTax, not
                    // the radio buttons directly.
                    if (_companyDoc.UseSalesTax)
                    {
                        _taxableEdit.Enabled = true;
                        _nonTaxableEdit.Enabled = true;
                    }
                    else
                    {
                        _taxableEdit.Enabled = false;
                        _nonTaxableEdit.Enabled = false;
                    }
                }
            }
        }
		#endregion

		#region Events
		/// <summary>
		/// Reloads the tax list each time the popup opens; a failed load cancels the popup.
		/// </summary>
		private void _taxableEdit_QueryPopUp(object sender, CancelEventArgs e)
		{
			if (!FillTaxTable())
				e.Cancel = true;
		}

		private void _nonTaxableEdit_QueryPopUp(object sender, CancelEventArgs e)
		{
			if (!FillTaxTable())
				e.Cancel = true;
		}

		/// <summary>
		/// Only fills the text; the document path is set when the editor is validated.
		/// </summary>
		private void _qbPath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonClickEventArgs e)
		{
			if (_openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				_qbPath.Text = _openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Pushes the current radio choices into the document first, so the accounts dialog
		/// receives the settings shown on screen. With no detail radio checked, the last branch
		/// stores PHASE.
		/// </summary>
		private void _accountSetupBtn_Click(object sender, EventArgs e)
		{
			if (_qbPath.Text.Length > 0)
			{
                if (_projectDetailRB.Checked)
                {
                    _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.PROJECT;
                }
                else if (_categoryDetailRB.Checked)
                {
                    _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.CATEGORY;
                }
                else
                {
                    _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.PHASE;
                }
                if (_accountRB.Checked)
                {
                    _companyDoc.TransferBy = QBCompanyDoc.TransferByEnum.ACCOUNT;
                }
                else
                {
                    _companyDoc.TransferBy = QBCompanyDoc.TransferByEnum.ITEM;
                }
                // Without a connection the dialog is not opened. Accounts are replaced only when
                // it returns OK.
                if (!CheckConnection())
                    return;

                using (QBAccountsForm form = new QBAccountsForm())
                {
					form.Initialize(
						_companyDoc.QBAccounts, 
						_qbXmComm, 
						_companyDoc.DetailLevel, 
						_companyDoc.TransferBy,
						_companyDoc.UseSalesTax, 
						this.Xm8State);
                    if (form.ShowDialog(this) == DialogResult.OK)
                        _companyDoc.QBAccounts = form.AccountsDoc;
                }
			}
			else
			{
				MessageBoxOld.Warning(this, RS.XM_UI_QBCF_SEL_QB_FILE);
				_qbPath.Focus();
			}
		}

		/// <summary>
		/// A non-empty path must name an existing file. Otherwise validation is cancelled, which
		/// keeps focus in the editor. An empty path is stored as empty.
		/// </summary>
		private void _qbPath_Validating(object sender, CancelEventArgs e)
		{
			if (_qbPath.Text.Length > 0)
			{
                if (File.Exists(_qbPath.Text))
					_companyDoc.QBFilePath = _qbPath.Text;
				else 
				{
					e.Cancel = true;
					StringBuilder sb = new StringBuilder(RS.XM_UI_QBCF_FILE_NOT_EXIST(_qbPath.Text));
					MessageBoxOld.Warning(this, sb.ToString());
				}
			}
			else
			{
				_companyDoc.QBFilePath = _qbPath.Text;
			}
		}

		/// <summary>
		/// The OK button has no DialogResult of its own, so the form stays open when validation
		/// fails.
		/// </summary>
		private void _okBtn_Click(object sender, EventArgs e)
		{
			if (ValidateFormContents())
			{
				SaveFormContents();
				this.DialogResult = DialogResult.OK;
			}
		}
		#endregion

		/// <summary>
		/// Runs on every close, OK or Cancel, and releases the connection.
		/// </summary>
		private void QBCompanyForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_qbXmComm != null)
			{
                _qbXmComm.Dispose();
                _qbXmComm = null;
			}
		}

		/// <summary>
		/// Only disables the editors and labels; UseSalesTax is updated by the Yes handler, which
		/// also fires when Yes becomes unchecked.
		/// </summary>
		private void _SalesTaxNoRB_CheckedChanged(object sender, System.EventArgs e)
		{
			_taxableEdit.Enabled = false;
			_nonTaxableEdit.Enabled = false;

			label3.Enabled = false;
			label4.Enabled = false;
		}

        /// <summary>
        /// LoadData needs the controls and the document from Initialize, so it runs here rather
        /// than in the constructor.
        /// </summary>
        private void QBCompanyForm_Load(object sender, EventArgs e)
        {            
            LoadData();
        }

        /// <summary>
        /// Wired only to Item, but it fires on both check and uncheck, so switching to Account also
        /// reaches it. It decides by reading _accountRB and relabels the setup button to match.
        /// </summary>
        private void _itemRB_CheckedChanged(object sender, EventArgs e)
        {
            if (_accountRB.Checked)
            {
                _companyDoc.TransferBy = QBCompanyDoc.TransferByEnum.ACCOUNT;
                _accountSetupBtn.Text = RS.XM_UI_QBCF_ACCT_SETUP;
            }
            else
            {
                _companyDoc.TransferBy = QBCompanyDoc.TransferByEnum.ITEM;
                _accountSetupBtn.Text = RS.XM_UI_QBCF_ITEM_SETUP;
            }
        }

		/// <summary>
		/// Fires on both checking and unchecking Yes and writes UseSalesTax either way. The later
		/// branch overrides the unconditional enabling above it.
		/// </summary>
		private void _salesTaxYesRB_CheckedChanged(object sender, System.EventArgs e)
		{
			_taxableEdit.Enabled = true;
			_nonTaxableEdit.Enabled = true;

			label3.Enabled = true;
			label4.Enabled = true;
			_companyDoc.UseSalesTax = _salesTaxYesRB.Checked;
			if (_salesTaxYesRB.Checked)
			{
				_taxableEdit.Enabled = true;
				_nonTaxableEdit.Enabled = true;
			}
			else
			{
				_taxableEdit.Enabled = false;
				_nonTaxableEdit.Enabled = false;
			}
		}

        /// <summary>
        /// Shared by all three detail radios and raised for the unchecked one too. It picks the
        /// level from whichever is checked and falls back to PHASE.
        /// </summary>
        private void _projectDetailRB_CheckedChanged(object sender, EventArgs e)
        {
            if (_projectDetailRB.Checked)
            {
                _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.PROJECT;
            }
            else if (_categoryDetailRB.Checked)
            {
                _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.CATEGORY;
            }
            else
            {
                _companyDoc.DetailLevel = QBCompanyDoc.DetailLevelEnum.PHASE;
            }
        }

        /// <summary>
        /// The result is ignored: DoConnect has already enabled the controls on success or disabled
        /// them on failure.
        /// </summary>
        private void _connectBtn_Click(object sender, EventArgs e)
        {
            DoConnectWithCancel();
        }
}
}
