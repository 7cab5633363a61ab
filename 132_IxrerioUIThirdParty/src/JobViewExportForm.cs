/*
 * Lets the user send the current estimate to JobView as a job under a chosen company, customer and
 * job. On load it creates a JobViewCom and fills the company list. Each company selection loads
 * that company's jobs and customers by its data path. OK checks the company, job and customer
 * choices, builds the export XML with JobViewData and sends it through JobViewCom. A successful
 * send writes the JobView name and job id back into the estimate info and adds an audit entry. Any
 * failure while loading disables every top-level control except Cancel.
 */
using System;
using System.Windows.Forms;
using Ixrerio.UI.Low;
using Ixrerio.Busi.EstimateData;
using Core.Data.ThirdPartyApps;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Core.Sys;
using Core.UI.Extended;
using Core.UI;
using Core.Data;
using Ixrerio.Data.Res;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.UI.ThirdParty
{
	/// <summary>
	/// Modal export dialog over one EstData, which Initialize supplies and the load-time code
	/// reads, so Initialize has to run before the form is shown.
	/// </summary>
	public class JobViewExportForm : Xm8Form
	{
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _cancelBtn;
        private System.Windows.Forms.Button _okBtn;
        private System.Windows.Forms.Label _companyLbl;
        private System.Windows.Forms.ComboBox _companyCmb;
        private System.Windows.Forms.GroupBox _detailGrp;
        private System.Windows.Forms.RadioButton _catDetailRdb;
        private System.Windows.Forms.RadioButton _projectDetailRdb;
        private System.Windows.Forms.GroupBox _customerGrp;
        private System.Windows.Forms.RadioButton _existingCustomerRdb;
        private System.Windows.Forms.RadioButton _newCustomerRdb;
        private System.Windows.Forms.TextBox _newCustEdt;
        private SmartField _existingCustomerSF;
        private System.Windows.Forms.GroupBox _jobGrp;
        private System.Windows.Forms.TextBox _newJobEdt;
        private System.Windows.Forms.RadioButton _existingJobRdb;
        private System.Windows.Forms.RadioButton _newJobRdb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _jobIDEdt;
        private System.Windows.Forms.ComboBox _existingJobCmb;
        private System.Windows.Forms.CheckBox _propertyInfoChk;

        /// <summary>
        /// Estimate being exported. It supplies the default job, client and selection values, and
        /// it receives the JobView name and id after a successful send.
        /// </summary>
        private EstData _estData;
        /// <summary>
        /// Created in the Load handler. Every list fetch and the final send go through it, and its
        /// IsError, ErrorMessage and JobViewDirectoryFound are checked after each call.
        /// </summary>
        private JobViewCom _jvCom;

        /// <summary>
        /// Company whose jobs and customers are currently loaded. It lets a reselection of the same
        /// company be skipped, and ValidateJobID reads its JobIDLength.
        /// </summary>
        private JVItemDoc _loadedCompany;
        /// <summary>
        /// Customers of the loaded company. It is null when none are loaded or none were found, and
        /// both SetSelectedCustomer and the smart list search it.
        /// </summary>
        private JVItemsDoc _customerList;

		public JobViewExportForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			ReplaceLanguage();
            // The New customer radio starts checked, so the existing-customer field stays off
            // until an existing customer is chosen.
            _existingCustomerSF.Enabled = false;
		}

        public void Initialize(EstData estData)
        {
            // The base form needs the estimate's Xm8State before the form is used.
            base.Initialize(estData.Xm8State);
            _estData = estData;
        }

        private void LoadCompanies()
        {
            //Filter just the companies
            JVItemsDoc docs =  _jvCom.GetFromJobView(JobViewCom.ListTypeEnum.Companies, null);
            
            // A missing JobView directory is checked first so the message can tell a communication
            // error from JobView not being installed.
            if (!_jvCom.JobViewDirectoryFound)
            {
                if (_jvCom.IsError)
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_GENERIC_ERROR_COMM((_jvCom.ErrorMessage != null)?_jvCom.ErrorMessage:""));
                else
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_JOBVIEW_NOT_INSTALLED);
                DisableAll();
                return;
            }
            
            if (docs == null || _jvCom.IsError)
            {
                MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_GENERIC_ERROR_COMM((_jvCom.ErrorMessage != null) ? _jvCom.ErrorMessage : ""));
                DisableAll();
                return;
            }

            // The type filter is set before the count check, so an empty company list is reported
            // as having no companies.
            docs.TypeFilter = JobViewItemTypeEnum.COMPANY;
            _companyCmb.Items.Clear();

            if (docs.Count == 0)
            {
                MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_NO_COMPANIES);
                DisableAll();
                return;
            }

            foreach (JVItemDoc doc in docs)
            {
                _companyCmb.Items.Add(doc);
            }

            // Setting the index from -1 to 0 raises SelectedIndexChanged while _loadedCompany is
            // still null, so the first company's jobs and customers load right here. The next line
            // then stores that same item.
            _companyCmb.SelectedIndex = 0;
            _loadedCompany = (JVItemDoc)_companyCmb.SelectedItem;
        }

        /// <summary>
        /// Fills the existing-job combo for the company at dataPath and picks the New or Existing
        /// job radio. An empty result is not an error, and it leaves New checked as designed.
        /// </summary>
        private void LoadJobs(string dataPath)
        {
            //Reset
            _existingJobCmb.SelectedItem = null;
            // ValidateJobID checks for duplicate ids against these items, so stale jobs from a
            // previous company must not remain.
            _existingJobCmb.Items.Clear();

            JVItemsDoc docs = _jvCom.GetFromJobView(JobViewCom.ListTypeEnum.Jobs, dataPath);
       
            if (!_jvCom.JobViewDirectoryFound)
            {
                if (_jvCom.IsError)
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_GENERIC_ERROR_COMM((_jvCom.ErrorMessage != null) ? _jvCom.ErrorMessage : ""));
                else
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_JOBVIEW_NOT_INSTALLED);
            }
            
            if (docs == null || _jvCom.IsError)
            {
                MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_GENERIC_ERROR_COMM((_jvCom.ErrorMessage != null) ? _jvCom.ErrorMessage : ""));
                return;
            }
            
            docs.TypeFilter = JobViewItemTypeEnum.JOB;
            
            if (_jvCom.IsError)
            {
                MessageBoxOld.SeriousError(this, _jvCom.ErrorMessage);
                DisableAll();
                return;
            }

            if (docs.Count == 0)
            {
                //No error, just no existing jobs
                return;
            }

            //Got some
            string jobViewID = _estData.Info.JobViewID;
            JVItemDoc jobSel = null;

            foreach (JVItemDoc doc in docs)
            {
                _existingJobCmb.Items.Add(doc);
                
                //If job id's equal, select that one
                if (!string.IsNullOrEmpty(jobViewID) && jobViewID == doc.ID)
                    jobSel = doc;
            }

            //Select
            if (jobSel != null)
            {
                _existingJobRdb.Checked = true;
                _existingJobCmb.SelectedItem = jobSel;
            }
            else
                _newJobRdb.Checked = true;

            // The new-job name is prefilled from the project code even when an existing job is
            // selected, so switching to New already has a name.
            _newJobEdt.Text = _estData.Info.ProjCode;
        }

        /// <summary>
        /// Loads the customers for the company at dataPath and picks the New or Existing customer
        /// radio from the client's stored JobViewID.
        /// </summary>
        private void LoadCustomers(string dataPath)
        {
            //Reset
            _customerList = null;
            // Clears any customer picked under a previous company so its Tag cannot be exported
            // against the new one.
            _existingCustomerSF.Text = "";
            _existingCustomerSF.Tag = null;

            JVItemsDoc docs = _jvCom.GetFromJobView(JobViewCom.ListTypeEnum.Customers, dataPath);

            if (!_jvCom.JobViewDirectoryFound)
            {
                if (_jvCom.IsError)
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_GENERIC_ERROR_COMM((_jvCom.ErrorMessage != null) ? _jvCom.ErrorMessage : ""));
                else
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_JOBVIEW_NOT_INSTALLED);
            }
            
            if (docs == null || _jvCom.IsError)
            {
                MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_GENERIC_ERROR_COMM((_jvCom.ErrorMessage != null) ? _jvCom.ErrorMessage : ""));
                _newCustomerRdb.Checked = false;
                return;
            }
            
            docs.TypeFilter = JobViewItemTypeEnum.CUSTOMER;

            if (_jvCom.IsError)
            {
                MessageBoxOld.SeriousError(this, _jvCom.ErrorMessage);
                DisableAll();
                return;
            }

            if (docs.Count == 0)
            {
                //No error, but there are no existing customers
                return;
            }

            // Stored only when customers were found, so the smart list and SetSelectedCustomer see
            // null otherwise.
            _customerList = docs;

            //See if the current client has a jobview id
            if (SetSelectedCustomer(_estData.Contacts.Client.JobViewID))
            {
                //There is an existing
                _existingCustomerRdb.Checked = true;
                _existingCustomerSF.Enabled = true;
            }
            else
            {
                //No client JV ID or the id is not in the list
                _newCustomerRdb.Checked = true;
                _existingCustomerSF.Enabled = false;
            }

            // The new-customer name is prefilled from the client name whichever radio ends up
            // checked.
            _newCustEdt.Text = _estData.Client.Name;
        }

        /// <summary>
        /// Set the selected customer in the customer smartlist
        /// </summary>
        /// <param name="custID"></param>
        /// <returns></returns>
        private bool SetSelectedCustomer(string custID)
        {
            if (_customerList == null)
                return false;

            //Find the customer
            foreach (JVItemDoc doc in _customerList)
            {
                // A null or empty id never matches, and the first item with an equal ID wins. The
                // field's Tag carries the chosen item for GetCustomerInfo and DoExport.
                if (!string.IsNullOrEmpty(custID) && custID == doc.ID)
                {
                    _existingCustomerSF.Text = doc.Name;
                    _existingCustomerSF.Tag = doc;
                    return true;
                }
            }

            return false;
        }

        private void DisableAll()
        {
            // Only top-level controls are visited. The group boxes are disabled as a whole, and
            // Cancel stays enabled so the dialog can still be closed.
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl != _cancelBtn)
                    ctrl.Enabled = false;
            }
        }

        /// <summary>
        /// Validates in the order company, job, customer. Each step shows its own message and stops
        /// the export. A true result means JobView accepted the XML.
        /// </summary>
        private bool DoExport()
        {
            bool useExistingJob, useExistingCust;
            string jobName, jobID, customerName;

            //Get the selected company
            JVItemDoc comSel = (JVItemDoc)_companyCmb.SelectedItem;
            if (comSel == null)
            {
                MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_NO_COMPANY_SEL);
                return false;
            }
            
            //Job Info - all checking and validation is done here.
            //If it returns true, all it okay
            if (!GetJobInfo(out jobName, out jobID, out useExistingJob))
                return false;
            
            //Do Customer checking and validation
            //It will handle errors and return false accordingly
            if (!GetCustomerInfo(out customerName, out useExistingCust))
                return false;

            JobViewData jvData = new JobViewData(_estData);
            // customerName holds the existing customer's ID when useExistingCust is true,
            // otherwise the typed new name. jobName is null for an existing job.
            string xml = jvData.BuildExportXML(_catDetailRdb.Checked, comSel.DataPath, useExistingCust, customerName, useExistingJob, jobName, jobID, _propertyInfoChk.Checked);

            bool success = SendXML(xml);
            
            if (success)
            {
                if (useExistingCust)
                {
                    // For an existing customer, customerName is an ID, so the display name is read
                    // from the item in the field's Tag.
                    JVItemDoc custInList = (JVItemDoc)_existingCustomerSF.Tag;
                    _estData.Info.JobViewName = custInList.Name;
                }
                else
                {
                    _estData.Info.JobViewName = customerName;
                }

                // This is the existing job's ID or the typed new id, so a later LoadJobs can
                // preselect this job.
                _estData.Info.JobViewID = jobID;

                _estData.ProjectAuditTrail(Ixrerio.Data.ProjDoc.AuditType.JobView, jobID, "", "", "");
            }

            return success;
        }

        /// <summary>
        /// Returns false after showing a message when the choice is incomplete. The output is the
        /// chosen customer's ID for Existing, or the typed name for New.
        /// </summary>
        private bool GetCustomerInfo(out string customerNameOrID, out bool useExisting)
        {
            customerNameOrID = null;   
        
            // The Tag is set only by SetSelectedCustomer, so Existing with no customer picked
            // yields null here and fails.
            JVItemDoc customerInList = (JVItemDoc)_existingCustomerSF.Tag;
            
            if (_existingCustomerRdb.Checked)
            {
                useExisting = true;

                //Make sure it it valid
                if (customerInList == null)
                {
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_NO_CUSTOMER_SEL);
                    return false;
                }

                //Use the jSel.ID
                customerNameOrID = customerInList.ID;
            }
            else
            {
                useExisting = false;
                customerNameOrID  = _newCustEdt.Text;

                if (string.IsNullOrEmpty(customerNameOrID))
                {
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_NO_CUSTOMER_NAME);
                    return false;
                }
            }

            //Success
            return true;
        }

        /// <summary>
        /// For Existing, only jobID is filled and jobName stays null. For New, both the name and
        /// the id must pass, and the id goes through ValidateJobID.
        /// </summary>
        private bool GetJobInfo(out string jobName, out string jobID, out bool useExisting)
        {   
            jobName = null;
            jobID = null;
        
            JVItemDoc jSel = (JVItemDoc)_existingJobCmb.SelectedItem;
            
            if (_existingJobRdb.Checked)
            {
                useExisting = true;
                //Make sure it it valid
                if (jSel == null)
                {
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_NO_JOB_SEL);
                    return false;
                }

                //Use the jSel.ID
                jobID = jSel.ID;
            }
            else
            {
                useExisting = false;
                jobName = _newJobEdt.Text;
                jobID = _jobIDEdt.Text;

                if (string.IsNullOrEmpty(jobName))
                {
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_NO_JOB_NAME);
                    return false;
                }

                //Validate the PID
                if (!ValidateJobID(jobID))
                    return false;
            }

            //Success
            return true;
        }

        /// <summary>
        /// Rejects an empty id, a wrong length and an id already used by a loaded job. For example,
        /// JobIDLength "6" with id "12345" fails because 5 does not equal 6.
        /// </summary>
        private bool ValidateJobID(string jobID)
        {
            int maxLength = 0;

            if (string.IsNullOrEmpty(jobID))
            {
                MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_NO_JOB_ID);
                return false;
            }

            //Check the length
            if (SysConvert.StringToInt(_loadedCompany.JobIDLength, out maxLength))
            {
                //Check to make sure our id is the correcgt length
                if (maxLength > 0 && jobID.Length != maxLength)
                {
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_INVALID_JOB_ID_LENGTH(maxLength));
                    return false;
                }
            }

            //Check for already existing id
            foreach (JVItemDoc doc in _existingJobCmb.Items)
            {
                if (!string.IsNullOrEmpty(doc.ID) && doc.ID == jobID)
                {
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_INVALID_JOB_ID(jobID));
                    return false;
                }
            }

            return true;
        }

        private bool SendXML(string xml)
        {
            // Maps the send result to a message for the user. The default case shows the numeric
            // return code together with the error text.
            JobViewRetValEnum retVal = _jvCom.SendXML(xml);

            switch (retVal)
            {
                // SUCCESS is the only case that returns true.
                case JobViewRetValEnum.SUCCESS:
                    MessageBoxOld.Info(this, RS.JOB_VIEW_MSG_SUCCESS);
                    return true;
                case JobViewRetValEnum.COMPANY_NOT_LOCATED:
                     MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_COMPANY_NOT_FOUND);
                    return false;
                case JobViewRetValEnum.FILES_LOCKED:
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_LOCKED_FILES);
                    return false;
                case JobViewRetValEnum.MISSING_JALTEREL_CODE:
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_MISSING_COST_CODE);
                    return false;
                default:
                    MessageBoxOld.SeriousError(this, RS.JOB_VIEW_ERROR_MSG_GENERIC_ERROR((int)retVal, _jvCom.ErrorMessage));
                    return false;
            }
        }

        private void JobViewExportForm_Load(object sender, System.EventArgs e)
        {
            // JobViewCom is created here and not in the constructor. If it reports an error on
            // creation, the form is disabled and no company is loaded.
            _jvCom = new JobViewCom();
            if (_jvCom.IsError)
            {
                MessageBoxOld.SeriousError(this, _jvCom.ErrorMessage);
                DisableAll();
                return;
            }

            LoadCompanies();
        }

        private void _okBtn_Click(object sender, System.EventArgs e)
        {
            // Usage is counted and the form closed only after a successful export. On failure the
            // dialog stays open so the input can be corrected.
            if (DoExport())
            {
                //Count usage for JobView Export
                UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.JobView, Xm8State.ProfileCode);

                Close();
            }
        }

        private void _companyCmb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reselecting the company that is already loaded returns early so the user's job and
            // customer choices are kept.
            JVItemDoc doc = (JVItemDoc)_companyCmb.SelectedItem;

            if (doc != null)
            { 
                //Do not load the same company
                if (_loadedCompany != null && _loadedCompany.ID == doc.ID)
                    return;

                // These start disabled in the designer and become usable only once a company is
                // selected.
                _jobGrp.Enabled = true;
                _customerGrp.Enabled = true;
                _okBtn.Enabled = true;

                //Now we need to get the jobs and customers for that company
                LoadJobs(doc.DataPath);
                LoadCustomers(doc.DataPath);

                //Set JPBID length
                int length = 0;
                // MaxLength changes only for a positive parsed length. Otherwise it keeps its
                // previous value, which starts at 10 from the designer.
                if (SysConvert.StringToInt(doc.JobIDLength, out length))
                {
                    if (length > 0)
                        _jobIDEdt.MaxLength = length;
                }

                _loadedCompany = doc;
            }
            else
                DisableAll();
        }

        /// <summary>
        /// Shared by both job radios. The property-info option applies only to a new job.
        /// </summary>
        private void _jobRdb_CheckedChanged(object sender, System.EventArgs e)
        {
            _existingJobCmb.Enabled = _existingJobRdb.Checked;
            _newJobEdt.Enabled = _newJobRdb.Checked;
            _jobIDEdt.Enabled = _newJobRdb.Checked;
            _propertyInfoChk.Enabled = _newJobRdb.Checked;
        }

        /// <summary>
        /// Shared by both customer radios. It keeps only the input that matches the checked radio
        /// enabled.
        /// </summary>
        private void _customerRdb_CheckedChanged(object sender, System.EventArgs e)
        {
            _newCustEdt.Enabled = _newCustomerRdb.Checked;
            _existingCustomerSF.Enabled = _existingCustomerRdb.Checked;
        }


        /// <summary>
        /// Opens the customer picker over the loaded list and does nothing when no customers were
        /// loaded. A cancelled pick leaves the current customer unchanged.
        /// </summary>
        private void _existingCustomerSF_SmartListClick(object sender)
        {
            if (_customerList != null)
            { 
                using (JobViewCustomerSL jfSL = new JobViewCustomerSL())
                {
                    jfSL.Initialize(_customerList, _estData.Xm8State);
                    if (jfSL.ShowDialog(this) == DialogResult.OK)
                    {
                        //Attempt setting the select customer - should always work because we just
                        //loaded the customers
                        SetSelectedCustomer(jfSL.SelectedCustomerID);
                    }
                }
            }
        }
	
		#region Disposal
		/// <summary>
		/// Disposes the designer's component container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}
		#endregion
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// Designer layout. The OK button and the customer and job groups start disabled until a
		/// company is loaded, and both New radios and the Category detail start checked.
		/// </summary>
		private void InitializeComponent()
		{
			this._cancelBtn = new System.Windows.Forms.Button();
			this._okBtn = new System.Windows.Forms.Button();
			this._companyLbl = new System.Windows.Forms.Label();
			this._companyCmb = new System.Windows.Forms.ComboBox();
			this._detailGrp = new System.Windows.Forms.GroupBox();
			this._catDetailRdb = new System.Windows.Forms.RadioButton();
			this._projectDetailRdb = new System.Windows.Forms.RadioButton();
			this._customerGrp = new System.Windows.Forms.GroupBox();
			this._existingCustomerSF = new Core.UI.Extended.SmartField();
			this._newCustEdt = new System.Windows.Forms.TextBox();
			this._existingCustomerRdb = new System.Windows.Forms.RadioButton();
			this._newCustomerRdb = new System.Windows.Forms.RadioButton();
			this._jobGrp = new System.Windows.Forms.GroupBox();
			this._propertyInfoChk = new System.Windows.Forms.CheckBox();
			this._existingJobCmb = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this._jobIDEdt = new System.Windows.Forms.TextBox();
			this._newJobEdt = new System.Windows.Forms.TextBox();
			this._existingJobRdb = new System.Windows.Forms.RadioButton();
			this._newJobRdb = new System.Windows.Forms.RadioButton();
			this._detailGrp.SuspendLayout();
			this._customerGrp.SuspendLayout();
			this._jobGrp.SuspendLayout();
			this.SuspendLayout();
			// 
			// _cancelBtn
			// 
			this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancelBtn.Location = new System.Drawing.Point(254, 298);
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.Size = new System.Drawing.Size(75, 23);
			this._cancelBtn.TabIndex = 0;
			this._cancelBtn.Text = "Cancel";
			this._cancelBtn.UseVisualStyleBackColor = true;
			// 
			// _okBtn
			// 
			this._okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._okBtn.Enabled = false;
			this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okBtn.Location = new System.Drawing.Point(173, 298);
			this._okBtn.Name = "_okBtn";
			this._okBtn.Size = new System.Drawing.Size(75, 23);
			this._okBtn.TabIndex = 1;
			this._okBtn.Text = "OK";
			this._okBtn.UseVisualStyleBackColor = true;
			this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
			// 
			// _companyLbl
			// 
			this._companyLbl.AutoSize = true;
			this._companyLbl.Location = new System.Drawing.Point(12, 9);
			this._companyLbl.Name = "_companyLbl";
			this._companyLbl.Size = new System.Drawing.Size(54, 13);
			this._companyLbl.TabIndex = 2;
			this._companyLbl.Text = "Company:";
			// 
			// _companyCmb
			// 
			this._companyCmb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._companyCmb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._companyCmb.FormattingEnabled = true;
			this._companyCmb.Location = new System.Drawing.Point(106, 6);
			this._companyCmb.Name = "_companyCmb";
			this._companyCmb.Size = new System.Drawing.Size(223, 21);
			this._companyCmb.TabIndex = 3;
			this._companyCmb.SelectedIndexChanged += new System.EventHandler(this._companyCmb_SelectedIndexChanged);
			// 
			// _detailGrp
			// 
			this._detailGrp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._detailGrp.Controls.Add(this._catDetailRdb);
			this._detailGrp.Controls.Add(this._projectDetailRdb);
			this._detailGrp.Location = new System.Drawing.Point(15, 33);
			this._detailGrp.Name = "_detailGrp";
			this._detailGrp.Size = new System.Drawing.Size(314, 48);
			this._detailGrp.TabIndex = 4;
			this._detailGrp.TabStop = false;
			this._detailGrp.Text = "Detail Level";
			// 
			// _catDetailRdb
			// 
			this._catDetailRdb.AutoSize = true;
			this._catDetailRdb.Checked = true;
			this._catDetailRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._catDetailRdb.Location = new System.Drawing.Point(97, 19);
			this._catDetailRdb.Name = "_catDetailRdb";
			this._catDetailRdb.Size = new System.Drawing.Size(73, 18);
			this._catDetailRdb.TabIndex = 1;
			this._catDetailRdb.TabStop = true;
			this._catDetailRdb.Text = "&Category";
			this._catDetailRdb.UseVisualStyleBackColor = true;
			// 
			// _projectDetailRdb
			// 
			this._projectDetailRdb.AutoSize = true;
			this._projectDetailRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._projectDetailRdb.Location = new System.Drawing.Point(6, 19);
			this._projectDetailRdb.Name = "_projectDetailRdb";
			this._projectDetailRdb.Size = new System.Drawing.Size(64, 18);
			this._projectDetailRdb.TabIndex = 0;
			this._projectDetailRdb.TabStop = true;
			this._projectDetailRdb.Text = "&Project";
			this._projectDetailRdb.UseVisualStyleBackColor = true;
			// 
			// _customerGrp
			// 
			this._customerGrp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._customerGrp.Controls.Add(this._existingCustomerSF);
			this._customerGrp.Controls.Add(this._newCustEdt);
			this._customerGrp.Controls.Add(this._existingCustomerRdb);
			this._customerGrp.Controls.Add(this._newCustomerRdb);
			this._customerGrp.Enabled = false;
			this._customerGrp.Location = new System.Drawing.Point(12, 87);
			this._customerGrp.Name = "_customerGrp";
			this._customerGrp.Size = new System.Drawing.Size(314, 71);
			this._customerGrp.TabIndex = 5;
			this._customerGrp.TabStop = false;
			this._customerGrp.Text = "Customer";
            // 
            // _existingCustomerSF
            // 
            this._existingCustomerSF.AllowedSpecialChars = new char[0];
            this._existingCustomerSF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._existingCustomerSF.AvailableFields = new string[0];
            this._existingCustomerSF.BackColor = System.Drawing.SystemColors.Window;
            this._existingCustomerSF.Enabled = false;
            this._existingCustomerSF.LastChangeFromAutoComplete = false;
            this._existingCustomerSF.Location = new System.Drawing.Point(94, 45);
            this._existingCustomerSF.Name = "_existingCustomerSF";
            this._existingCustomerSF.Size = new System.Drawing.Size(214, 20);
            this._existingCustomerSF.TabIndex = 3;
            this._existingCustomerSF.SmartListClick += new Core.UI.Extended.SmartField.SmartListClickEvent(this._existingCustomerSF_SmartListClick);
            // 
            // _newCustEdt
            // 
            this._newCustEdt.Location = new System.Drawing.Point(94, 19);
            this._newCustEdt.Name = "_newCustEdt";
            this._newCustEdt.Size = new System.Drawing.Size(214, 20);
            this._newCustEdt.TabIndex = 2;
			// 
			// _existingCustomerRdb
			// 
			this._existingCustomerRdb.AutoSize = true;
			this._existingCustomerRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._existingCustomerRdb.Location = new System.Drawing.Point(9, 42);
			this._existingCustomerRdb.Name = "_existingCustomerRdb";
			this._existingCustomerRdb.Size = new System.Drawing.Size(70, 18);
			this._existingCustomerRdb.TabIndex = 1;
			this._existingCustomerRdb.TabStop = true;
			this._existingCustomerRdb.Text = "&Existing:";
			this._existingCustomerRdb.UseVisualStyleBackColor = true;
			this._existingCustomerRdb.CheckedChanged += new System.EventHandler(this._customerRdb_CheckedChanged);
			// 
			// _newCustomerRdb
			// 
			this._newCustomerRdb.AutoSize = true;
			this._newCustomerRdb.Checked = true;
			this._newCustomerRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._newCustomerRdb.Location = new System.Drawing.Point(9, 19);
			this._newCustomerRdb.Name = "_newCustomerRdb";
			this._newCustomerRdb.Size = new System.Drawing.Size(56, 18);
			this._newCustomerRdb.TabIndex = 0;
			this._newCustomerRdb.TabStop = true;
			this._newCustomerRdb.Text = "&New:";
			this._newCustomerRdb.UseVisualStyleBackColor = true;
			this._newCustomerRdb.CheckedChanged += new System.EventHandler(this._customerRdb_CheckedChanged);
			// 
			// _jobGrp
			// 
			this._jobGrp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._jobGrp.Controls.Add(this._propertyInfoChk);
			this._jobGrp.Controls.Add(this._existingJobCmb);
			this._jobGrp.Controls.Add(this.label1);
			this._jobGrp.Controls.Add(this._jobIDEdt);
			this._jobGrp.Controls.Add(this._newJobEdt);
			this._jobGrp.Controls.Add(this._existingJobRdb);
			this._jobGrp.Controls.Add(this._newJobRdb);
			this._jobGrp.Enabled = false;
			this._jobGrp.Location = new System.Drawing.Point(12, 164);
			this._jobGrp.Name = "_jobGrp";
			this._jobGrp.Size = new System.Drawing.Size(314, 123);
			this._jobGrp.TabIndex = 6;
			this._jobGrp.TabStop = false;
			this._jobGrp.Text = "Job";
			// 
			// _propertyInfoChk
			// 
			this._propertyInfoChk.AutoSize = true;
			this._propertyInfoChk.Checked = true;
            this._propertyInfoChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this._propertyInfoChk.Location = new System.Drawing.Point(94, 46);
			this._propertyInfoChk.Name = "_propertyInfoChk";
			this._propertyInfoChk.Size = new System.Drawing.Size(162, 17);
			this._propertyInfoChk.TabIndex = 8;
			this._propertyInfoChk.Text = "&Transfer Property Information";
			this._propertyInfoChk.UseVisualStyleBackColor = true;
			// 
			// _existingJobCmb
			// 
			this._existingJobCmb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._existingJobCmb.Enabled = false;
			this._existingJobCmb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._existingJobCmb.FormattingEnabled = true;
			this._existingJobCmb.Location = new System.Drawing.Point(94, 98);
			this._existingJobCmb.Name = "_existingJobCmb";
			this._existingJobCmb.Size = new System.Drawing.Size(214, 21);
			this._existingJobCmb.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(91, 75);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = "&Job ID#:";
			// 
			// _jobIDEdt
			// 
			this._jobIDEdt.Location = new System.Drawing.Point(179, 72);
			this._jobIDEdt.MaxLength = 10;
			this._jobIDEdt.Name = "_jobIDEdt";
			this._jobIDEdt.Size = new System.Drawing.Size(129, 20);
			this._jobIDEdt.TabIndex = 5;
			// 
			// _newJobEdt
			// 
			this._newJobEdt.Location = new System.Drawing.Point(94, 19);
			this._newJobEdt.Name = "_newJobEdt";
			this._newJobEdt.Size = new System.Drawing.Size(214, 20);
			this._newJobEdt.TabIndex = 2;
			// 
			// _existingJobRdb
			// 
			this._existingJobRdb.AutoSize = true;
			this._existingJobRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._existingJobRdb.Location = new System.Drawing.Point(9, 98);
			this._existingJobRdb.Name = "_existingJobRdb";
			this._existingJobRdb.Size = new System.Drawing.Size(70, 18);
			this._existingJobRdb.TabIndex = 1;
			this._existingJobRdb.TabStop = true;
			this._existingJobRdb.Text = "&Existing:";
			this._existingJobRdb.UseVisualStyleBackColor = true;
			this._existingJobRdb.CheckedChanged += new System.EventHandler(this._jobRdb_CheckedChanged);
			// 
			// _newJobRdb
			// 
			this._newJobRdb.AutoSize = true;
			this._newJobRdb.Checked = true;
			this._newJobRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._newJobRdb.Location = new System.Drawing.Point(9, 19);
			this._newJobRdb.Name = "_newJobRdb";
			this._newJobRdb.Size = new System.Drawing.Size(56, 18);
			this._newJobRdb.TabIndex = 0;
			this._newJobRdb.TabStop = true;
			this._newJobRdb.Text = "&New:";
			this._newJobRdb.UseVisualStyleBackColor = true;
			this._newJobRdb.CheckedChanged += new System.EventHandler(this._jobRdb_CheckedChanged);
			// 
			// JobViewExportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(341, 333);
			this.Controls.Add(this._jobGrp);
			this.Controls.Add(this._customerGrp);
			this.Controls.Add(this._detailGrp);
			this.Controls.Add(this._companyCmb);
			this.Controls.Add(this._companyLbl);
			this.Controls.Add(this._okBtn);
			this.Controls.Add(this._cancelBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "JobViewExportForm";
			this.Text = "JobView Communication";
			this.Load += new System.EventHandler(this.JobViewExportForm_Load);
			this._detailGrp.ResumeLayout(false);
			this._detailGrp.PerformLayout();
			this._customerGrp.ResumeLayout(false);
			this._customerGrp.PerformLayout();
			this._jobGrp.ResumeLayout(false);
			this._jobGrp.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
	}
}
