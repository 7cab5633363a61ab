/*
 * Hosts two switchable panes, one for printing administrative reports and one for e-mailing or
 * exporting them, and supplies both with shared report services. It fills a selection list from
 * the report template table, builds a ParseTemplate through RunDataEngine, and passes it to
 * PrintLib through RunPrintEngine or UploadAdmReport, which writes a PDF and uploads it to the
 * estimate under a create lock on the template. Initialize must run after construction and before
 * any other member, because the panes, estimate data, template table and progress handler are all
 * set there. The tag report and purchase order forms are created on first use and disposed with
 * the control.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Core.UI.WinForms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.UI.Low;
using Ixrerio.UI.PrintLib;
using Ixrerio.Rpt.DataReports;
using Core.UI.WPF;

namespace Ixrerio.UI.Print
{
	public class AdmReport : Xm8UserControl
	{
		#region Members

		//
		// Template name constants.
		//
		public const string TEMPLATE_ACTIVITY_DIARY = "ACTIVITY_DIARY";
		public const string TEMPLATE_PHOTO_SHEET = "PHOTO_SHEET";
		internal const string TEMPLATE_PRELIM_DMG_ASSESSMENT = "PRELIMINARY_DAMAGE_ASSESSMENT";
		internal const string TEMPLATE_PRELIMINARY_REPORT = "PRELIMINARY_REPORT";
		internal const string TEMPLATE_PROGRESS_REPORT_EVVEZO = "PROGRESS_REPORT_EVVEZO";
		internal const string TEMPLATE_PROPERTY_TRANS_EVVEZO = "PROPERTY_TRANS_EVVEZO";
		internal const string TEMPLATE_GENERAL_RCV_PROOF_OF_LOSS = "GENERAL_PROOF_OF_LOSS";
		internal const string TEMPLATE_RCV_PROOF_OF_LOSS_EVVEZO = "RCV_PROOF_OF_LOSS_EVVEZO";
		internal const string TEMPLATE_REINSPECT_PLUS_EVVEZO = "REINSPECT_PLUS_EVVEZO";
		internal const string TEMPLATE_REPLACEMENT_COST = "REPLACEMENT_COST";
		public const string TEMPLATE_STATEMENT_OF_LOSS = "STATEMENT_OF_LOSS";
		internal const string TEMPLATE_TE_ITEM_EVVEZO = "TE_ITEM_EVVEZO";
		public const string TEMPLATE_REFERRAL_LETTER_EVVEZO = "REFERRAL_LETTER_EVVEZO";        
		internal const string TEMPLATE_AGREED_APPRAISAL = "AGREED_APPRAISAL";
		internal const string TEMPLATE_PROPERTY_REPORT = "PROPERTY_REPORT";
		internal const string TEMPLATE_INSURED_CORR = "INSURED_CORR";
		internal const string TEMPLATE_LOSS_RECAP = "LOSS_RECAP";
		internal const string TEMPLATE_FEMA_ICC_POL = "FEMA_ICC_PROOF_OF_LOSS";
		internal const string TEMPLATE_ICC_ADJ_REPORT = "ICC_ADJ_REPORT";
		internal const string TEMPLATE_MOBILE_HOME_WKSHT = "MOBILE_HOME_WORKSHEET";

		/// <summary>
		/// Read from the resources when the instance is built; both appraisal checks in
		/// RunDataEngine show it when required appraisal fields are empty.
		/// </summary>
		internal readonly string MSG_REQUIRED_FIELDS = RS.XC_CM_PRINT_REQ_FIELDS_MISSING;

		internal const string ATTACH_ESTIMATE_REPORT = "ESTIMATE_REPORT";

		internal const string CUST_DOCS_FOLDER = "XW_CUST_DOCS";

		//columns
		public const int NAME_COLUMN_INDEX = 0;
		public const int DESC_COLUMN_INDEX = 1;

		/// <summary>
		/// Key of the pseudo-report row for the tag report. UploadAdmReport and OpenAdminForm send
		/// this key to TagRpt instead of to the template table.
		/// </summary>
		public const string TAG_RPT = "TAG";	//Bug 2623

		/// <summary>
		/// OpenAdminForm matches this name and also uses it to fetch the template document for the
		/// 48-hour inspection form.
		/// </summary>
		internal const string RPT_48_HR_INSPECTION = "48_HR_INSPECTION";		//TFS 3827

		//
		// Delegates & events.
		//
		
		internal event System.EventHandler RefreshXactnet;

		//
		// Private member variables.
		//
		private PrintForm _printForm;
		private AdmPrintReports _admPrintRpts;
		private AdmEmailReports _admEmailRpts;
		private IReportTemplate _templateTbl;
		private EstData _estData;
		/// <summary>
		/// Report to preselect in FillDataToSmartList; an empty string means no row is preselected.
		/// </summary>
		private string _defaultReportName = "";
		/// <summary>
		/// Created on first read of TagRpt and disposed in Dispose only if it was ever created.
		/// </summary>
		private FrmTagReport _tagReport;
		/// <summary>
		/// Created in Initialize; its methods are attached to each template's progress events in
		/// the five-argument RunDataEngine.
		/// </summary>
		private PrintUIProgressHandler _progHandle;
        private SFPurchaseOrder _purchaseOrder;

		private System.Windows.Forms.ToolStrip _toolStrip;
		private System.Windows.Forms.ToolStripButton _tsbPrintRpts;
		private System.Windows.Forms.ToolStripSeparator _tss;
		private System.Windows.Forms.ToolStripButton _tsbEmailRpts;
		private System.Windows.Forms.ToolStripSeparator _tssEnd;
		private System.Windows.Forms.Panel _panel;
		#endregion Members

		#region Constructor

		/// <summary>
		/// Builds only the toolbar and the empty panel. The panes and data arrive later in
		/// Initialize.
		/// </summary>
		public AdmReport()
		{
			InitializeComponent();
            ToolStripTextBoxDisposeHelper.CreateToolStripDisposeHelpers(_toolStrip);
			LanguageReplacer.Replace(this);
			
		}

		public void Initialize([NotNull] PrintForm printForm, IReportTemplate templateTbl, [NotNull]EstData estData, string defaultReportName)
		{
			// Must come first: IsAvailable and Xm8State, used further down and by the panes,
			// depend on this state.
			base.Initialize(estData.Xm8State);

			_progHandle = new PrintUIProgressHandler();
			_printForm = printForm;

			_templateTbl = templateTbl;
			_estData = estData;
			_defaultReportName = defaultReportName;

			//
			// Initialize Print Reports section
			//
			_admPrintRpts = new AdmPrintReports();
			// The pane gets this control so it can call back into RunDataEngine, RunPrintEngine
			// and the other members.
			_admPrintRpts.Initialize(this, estData);
			_admPrintRpts.OnCloseBtnClicked += new System.EventHandler(btnClose_Click);
			_admPrintRpts.Dock = DockStyle.Fill;

			_admPrintRpts.RefreshXactnet += new EventHandler(RefreshXN);
			// Sends the print pane's attached-document refresh straight to the owning PrintForm.
			_admPrintRpts.RefreshAttachedDocs += new PrintLibUI.RefreshAttachedDocsEventHandler(printForm.RefreshAttachedDocs);

			_panel.Controls.Add(_admPrintRpts);

			//
			// Initialize Email Reports section
			//
			_admEmailRpts = new AdmEmailReports();
			_admEmailRpts.Initialize(this, estData);
			_admEmailRpts.OnCloseBtnClicked += new System.EventHandler(btnClose_Click);
			// The email pane starts hidden; the print pane is the default view.
			_admEmailRpts.Visible = false;
			_admEmailRpts.Dock = DockStyle.Fill;
			_panel.Controls.Add(_admEmailRpts);

			// Without PDF export the second button is relabelled as export options. The same pane
			// is still shown.
			if (!IsAvailable(AvailableEnum.IXRERIO_AVLB_EXPORT_REPORTS_TO_PDF)) //TFS 1114 (Bug 5052)
				_tsbEmailRpts.Text = RS.PRINT_UI_EXPORT_OPTIONS;

			// Runs after both panes are added, since selection toggles their visibility and sets
			// the parent form's cancel button.
			SelectToolStripItem(_tsbPrintRpts);
		}

		/// <summary>
		/// Disposes the lazily created tag report and purchase order forms only if a property
		/// getter created them.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (_tagReport != null)
			{
				_tagReport.Dispose();
			}

			if (_purchaseOrder != null)
			{
				_purchaseOrder.Dispose();
			}


			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. The panel sits below the toolbar and is anchored on all sides, so the
		/// active pane resizes with the control.
		/// </summary>
		private void InitializeComponent()
		{
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._tsbPrintRpts = new System.Windows.Forms.ToolStripButton();
            this._tss = new System.Windows.Forms.ToolStripSeparator();
            this._tsbEmailRpts = new System.Windows.Forms.ToolStripButton();
            this._tssEnd = new System.Windows.Forms.ToolStripSeparator();
            this._panel = new System.Windows.Forms.Panel();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.BackColor = System.Drawing.SystemColors.Control;
            this._toolStrip.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsbPrintRpts,
            this._tss,
            this._tsbEmailRpts,
            this._tssEnd});
            this._toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._toolStrip.Location = new System.Drawing.Point(0, 0);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.ShowItemToolTips = false;
            this._toolStrip.Size = new System.Drawing.Size(508, 25);
            this._toolStrip.TabIndex = 0;
            this._toolStrip.TabStop = true;
            this._toolStrip.Paint += new System.Windows.Forms.PaintEventHandler(this._toolStrip_Paint);
            this._toolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._toolStrip_ItemClicked);
            // 
            // _tsbPrintRpts
            // 
            this._tsbPrintRpts.AutoToolTip = false;
            this._tsbPrintRpts.BackColor = System.Drawing.SystemColors.Control;
            this._tsbPrintRpts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tsbPrintRpts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbPrintRpts.Name = "_tsbPrintRpts";
            this._tsbPrintRpts.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this._tsbPrintRpts.Size = new System.Drawing.Size(83, 22);
            this._tsbPrintRpts.Text = "Print Reports";
            // 
            // _tss
            // 
            this._tss.BackColor = System.Drawing.SystemColors.Control;
            this._tss.Name = "_tss";
            this._tss.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this._tss.Size = new System.Drawing.Size(6, 25);
            // 
            // _tsbEmailRpts
            // 
            this._tsbEmailRpts.AutoToolTip = false;
            this._tsbEmailRpts.BackColor = System.Drawing.SystemColors.Control;
            this._tsbEmailRpts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tsbEmailRpts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbEmailRpts.Name = "_tsbEmailRpts";
            this._tsbEmailRpts.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this._tsbEmailRpts.Size = new System.Drawing.Size(94, 22);
            this._tsbEmailRpts.Text = "E-mail Reports";
            // 
            // _tssEnd
            // 
            this._tssEnd.BackColor = System.Drawing.SystemColors.Control;
            this._tssEnd.Name = "_tssEnd";
            this._tssEnd.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this._tssEnd.Size = new System.Drawing.Size(6, 25);
            // 
            // _panel
            // 
            this._panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._panel.Location = new System.Drawing.Point(8, 33);
            this._panel.Name = "_panel";
            this._panel.Size = new System.Drawing.Size(492, 359);
            this._panel.TabIndex = 1;
            // 
            // AdmReport
            // 
            this.Controls.Add(this._panel);
            this.Controls.Add(this._toolStrip);
            this.Name = "AdmReport";
            this.Size = new System.Drawing.Size(508, 400);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion Constructor

		#region Properties

		/// <summary>
		/// Picks the cancel button of the active pane. Any state other than the print button being
		/// checked returns the email pane's button.
		/// </summary>
		internal Button CancelButton
		{
			get 
			{ 
				if (_tsbPrintRpts.Checked)
					return _admPrintRpts.CancelButton;

				return _admEmailRpts.CancelButton;
			}
		}

		/// <summary>
		/// Built and initialized with the estimate data on first access, then reused. Because it is
		/// never null after the getter runs, callers' null checks pass.
		/// </summary>
		internal FrmTagReport TagRpt //Bug 2623
		{
			get 
			{ 
				if (_tagReport == null)
				{
					_tagReport = new FrmTagReport();
					_tagReport.Initialize(_estData);
				}

				return _tagReport;
			}
		}

        /// <summary>        
        /// Property for SF Purchase Order
        /// </summary>
        internal SFPurchaseOrder PurchaseOrder
        {
            // Lazily created like TagRpt, but initialized with both the estimate data and the
            // template table.
            get
            {
                if (_purchaseOrder == null)
                {
                    _purchaseOrder = new SFPurchaseOrder();
                    _purchaseOrder.Initialize(this._estData, this._templateTbl);
                }

                return _purchaseOrder;
            }
        }

		/// <summary>
		/// Returns, true if Galtavex Company Type.
		/// </summary>
		public bool IsGaltavex
		{
			get { return CoreStateBase.IsGaltavexCompanyType(Xm8State); }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Fills the appropriate report templates.
		/// </summary>
		/// <param name="sl"></param>
		internal void FillDataToSmartList(SmartList3 sl)
		{
			// With either feature on, the list also offers external investigation and file
			// creation templates next to estimate templates.
			if (_estData.Xm8State.IsAvailable(AvailableEnum.IXRERIO_AVLB_PL_ALLOW_PRIME_EST) || _estData.Xm8State.IsAvailable(AvailableEnum.IXRERIO_AVLB_EXTERNAL_INVEST_REPORT))//Merge Estimate & Claim Admin. Add filter for Non-Cls investigation estimates.
			{
				_templateTbl.Types = new TemplateTypeEnum[]{TemplateTypeEnum.Estimate, TemplateTypeEnum.CAExternalInvestigation, TemplateTypeEnum.CMFileCreation};
			}
			else
			{
				_templateTbl.Types = new TemplateTypeEnum[]{TemplateTypeEnum.Estimate};
			}

			// A null result is replaced below with an empty list, so an empty table still adds the
			// tag row and fills the grid.
			List<ReportTemplateSelectionItem> list = _templateTbl.GetSelectionItems(_estData.Xm8State.CompanyType, ((ProjectDoc)_estData).Info.ProfileCode, _templateTbl.Types);

			if (list == null)
				list = new List<ReportTemplateSelectionItem>();

			int i = 0;
			int index = -1;

			string cult = Xm8State.Translator.Culture;

			// The index counts only rows added from the template list, so it lines up with grid
			// rows because the tag row, when added, always comes last. DAY_CARD_EVVEZO is skipped
			// and not counted.
			foreach (ReportTemplateSelectionItem rpt in list)
			{
				// Skipped rows do not advance i. For example, with templates [A, DAY_CARD_EVVEZO,
				// B] and default B, A gets i=0, the day card is skipped, and B gets index 1, which
				// is grid row 1.
				if(rpt.Name == "DAY_CARD_EVVEZO")
					continue;
				
				DataRow nr = sl.NewRow();

				if (_defaultReportName.Length > 0)
				{
					if (rpt.Name == _defaultReportName)
						index = i;
				}

				nr["Name"] = rpt.Name;
				// The description is resolved for the translator's culture before it goes into the
				// grid.
				nr["Description"] = Report.GetReportDescription(cult, rpt.Desc);

				sl.AddRow(nr);
				
				i++;
			}

			//the tag report is not externalized so don't put it in this workflow if externalized 
			if (!_estData.Xm8State.IsAvailable(AvailableEnum.IXRERIO_AVLB_EXTERNAL_INVEST_REPORT))
			{
				//add the tag report Bug 2623
				DataRow nrTag = sl.NewRow();
				// Values are in column order: Name, then Description.
				nrTag.ItemArray = new object[]{TAG_RPT, RC.GetStr("PRINT_UI_TAG_REPORT", new object[]{RC.GetStr("PRINT_UI_TAG_REPORT")})};
				sl.AddRow(nrTag);
			}

			// Grid rows exist only after FillTable, so the selection has to come after it.
			sl.FillTable();

			if (index != -1)
			{
				sl.Grid.GridView.SelectRow(index);
			}
		}

		/// <summary>
		/// Returns true if report was sucessfuly uploaded
		/// </summary>
		public bool UploadAdmReport(string reportName, string repDesc, [NotNull]EstData estData, string currentUICulture)
		{
			string[] users;

			// Lock failure shows the locking message and returns before any file is made. The
			// users out value is not read.
			if (!_templateTbl.Lock(reportName, LockTypeEnum.Create, null, out users))
			{
				string msg = RS.PRINT_UI_LOCKING_ERROR(reportName);
				MessageBoxOld.Info(this, msg);
				return false;
			}

			// The print engine writes the PDF to this path, and UploadDocument reads it from
			// there.
			string printFileName = Paths.GetTempFilename();

			// The tag report prints itself to PDF through its own form and skips the data and
			// print engines.
			if (reportName == TAG_RPT &&
				TagRpt != null)
			{
				PrintSettingsWrapper printSettings = null;
				TagRpt.PrintReport(PrintFormat.Pdf, printFileName, false, this, Xm8State.Translator, 
					ref printSettings, currentUICulture);
			}
			else
			{
				try
				{
					// This overload looks up the template record and picks merged mode from the
					// record's type.
					if (RunDataEngine(reportName, out ParseTemplate template, estData) == false)
					{
						_templateTbl.Unlock(reportName);
						return false;
					}

					PrintLibOptions options = new PrintLibOptions(new ParseTemplate[] { template }, _estData.Xm8State, currentUICulture)
					{
						Format = PrintFormat.Pdf,
						WindowOwner = this,
						PreviewHandler = PrintLibUI.PrintPreview,
						PrinterHandler = PrintLibUI.PrintToPrinter,
						ErrorHandler = PrintLibUI.ErrorMessage,
						InfoHandler = PrintLibUI.InfoMessage
					};

					SketchImageHandler SketchImageHandler2;
					// Sketch image handlers come from the parsed template, so sketches can render
					// in the PDF.
					SketchImageHandler SketchImageHandler1 = template.GetSketchImageHandler(out SketchImageHandler2);
					options.SketchImageHandler1 = SketchImageHandler1;
					options.SketchImageHandler2 = SketchImageHandler2;

					if (PrintLib.RunPrintEngine(options, printFileName) == false)
					{
						_templateTbl.Unlock(reportName);
						return false;
					}

					// A report transaction is recorded only after the print engine reports
					// success.
					TransactionalEstimateAdmin.AddReportTransaction(_estData);
				}
				catch (ApplicationException ex)
				{
					// A user-cancelled progress is silent; any other ApplicationException shows a
					// print-failed error. Other exception types are not caught here.
					if (!(ex is PrintProgressCanceledException))
					{
						MessageBoxOld.SeriousError(this, RS.PRINT_UI_PRINT_FAILED);
					}

					_templateTbl.Unlock(reportName);
					return false;
				}
			}

			// The lock is released before the upload, so the upload runs with the template
			// unlocked.
			_templateTbl.Unlock(reportName);


			string msgEstSave;
			// Uploaded with a ".pdf" extension under the "Admin Report" / "AR" labels. On failure,
			// msgEstSave is shown as a warning.
			if (estData.UploadDocument(printFileName, reportName, null, ".pdf", true,
				null, "Admin Report", "AR", out msgEstSave))
			{
				return true;
			}

			MessageBoxOld.Warning(this, msgEstSave);

			return false;
		}

		/// <summary>
		/// Gets the Report Template Record for the specified report.
		/// </summary>
		/// <param name="report">The report name.</param>
		/// <param name="rec">The report template record, out value</param>
		/// <returns>True if the record was found.</returns>
		internal bool GetReportTemplateRec(string report, out ReportTemplateRec rec)
		{
			// Returns false when the table has no record with that name.
			return _templateTbl.Get(report, out rec);
		}

		/// <summary>
		/// Runs the data engine for the specified report.
		/// </summary>
		/// <param name="report">The report name.</param>
		/// <param name="template">The ParseTemplate object.</param>
		/// <returns></returns>
		internal bool RunDataEngine(string report, out ParseTemplate template, EstData estData)
		{
			ReportTemplateRec rec;

			if (!GetReportTemplateRec(report, out rec))
			{
				template = null;
				return false;
			}

			// CAExternalInvestigation templates run in merged estimate/claim mode; all other types
			// run as estimate-only.
			return RunDataEngine(new ReportDocExt(rec.DocRec.Doc), estData, rec.DocRec.Type == TemplateTypeEnum.CAExternalInvestigation, out template);
		}

		/// <summary>
		/// Runs the data engine for the specified ReportDocExt object.
		/// </summary>
		/// <param name="rptDocExt">The ReportDocExt.</param>
		/// <param name="isMergedEstClaimManager">
		/// The flag to indicate whether it's the estimate and claim manger or estimate only template.
		/// </param>
		/// <returns></returns>
		internal bool RunDataEngine([NotNull]ReportDocExt rptDocExt, EstData estData,
			bool isMergedEstClaimManager, out ParseTemplate template)
		{
			// Without estimate data no template is built, and the user sees a loading error.
			if (estData == null)
			{
				MessageBoxOld.Info(this, RS.PRINT_UI_ERROR_LOADING_EST_DATA);
				template = null;
				return false;
			}

			// Merged mode builds the template from the state object. Estimate-only mode uses the
			// constructor with a boolean flag.
			if (isMergedEstClaimManager)
			{
				template = new ParseTemplate(estData, rptDocExt, estData.Xm8State, null);
			}
			else
			{
				template = new ParseTemplate(estData, rptDocExt, true, null);
			}

			string reportName = rptDocExt.ReportName;

			// The appraisal validation reads the claim and coverage data from the control's own
			// _estData field, not from the estData argument.
			if (reportName == "APPRAISAL_PLUS_EVVEZO" || reportName == "APPRAISAL_RECAP_EVVEZO")
			{
				string appName;
				bool reqFieldsMissing;

				if (reportName == "APPRAISAL_PLUS_EVVEZO")
				{
					AppraisalPlusDoc appPlusDoc = _estData.ClaimInfo.AppraisalPlus;
					appName = RS.XC_CM_PRINT_APP_PLUS;
					// Appraisal Plus needs four text fields non-empty. Recap, below, needs three,
					// with no other-insurance field.
					reqFieldsMissing = 
						appPlusDoc.CauseOfLoss.Length == 0 || 
						appPlusDoc.Exclusions.Length == 0  || 
						appPlusDoc.Salvage.Length == 0 || 
						appPlusDoc.OtherInsurance.Length == 0;
				}
				else
				{
					AppraisalRecapDoc recapDoc = _estData.ClaimInfo.AppraisalRecap;
					appName = RS.XC_CM_PRINT_APP_RECAP;
					reqFieldsMissing = 
						recapDoc.CauseOfLoss.Length == 0 || 
						recapDoc.Exclusions.Length == 0  || 
						recapDoc.Salvage.Length == 0;
				}

				// On a commercial policy with more than one structural coverage type, the
				// appraisal report is refused. This warning is checked before the required-field
				// error.
				if (_estData.Adm.CoverageLossInfo.IsCommercialTypePolicy)
				{
					if (_estData.Adm.CoverageLossInfo.Coverages.MoreThanOneStructuralType())
					{
						MessageBoxOld.Warning(this, RS.APPRAISAL_RPT_NOT_FOR_MULT_BUILDINGS(appName));
						return false;
					}
				}

				if (reqFieldsMissing)
				{
					MessageBoxOld.SeriousErrorNoParent(MSG_REQUIRED_FIELDS);
					return false;
				}
			}

			// Init and Step handlers are added to their events. The Close handler is only stored
			// on the template's property.
			template.ProgressInitHandler = new PrintProgressInit(_progHandle.PrintUIProgressBarInit);
			template.ProgressInit += template.ProgressInitHandler;

			template.ProgressStepHandler = new PrintProgressHandler(_progHandle.PrintUIProgressBarStep);
			template.ProgressStep += template.ProgressStepHandler;

			template.ProgressCloseHandler = new PrintProgressHandler(_progHandle.PrintUIProgressBarClose);

			// Exactly one flag is true: merged mode, or the estimate-only flag.
			template.Run(isMergedEstClaimManager, !isMergedEstClaimManager);

			return true;
		}

		/// <summary>
		/// Shows the template info dialog.
		/// </summary>
		/// <param name="rptName">Name of the RPT.</param>
		/// <param name="rptDesc">The RPT desc.</param>
		internal void ShowTemplateInfoDialog(string rptName, string rptDesc)
		{
			// With no template table nothing is shown. Missing documents or notes give an empty
			// notes string; notes are localized to the estimate translator's culture.
			if (_templateTbl != null)
			{
				var rptRec = _templateTbl.GetReportDoc(rptName);

				using (FrmInfo frmInfo = new FrmInfo())
				{
					string rptNotes = "";

					if (rptRec != null)
					{
						var notes = rptRec.GetNotes();

						if (notes != null)
						{
							rptNotes = Report.GetDisplayString(notes, _estData.Translator.Culture);
						}
					}

					frmInfo.Initialize(rptName, rptDesc, rptNotes, true);
					frmInfo.ShowDialog(this);
				}
			}
		}

		private void SetParentCancelButton() 
		{
			// Makes Esc in the hosting form trigger the active pane's cancel button; nothing
			// happens when the control is not on a form.
			Form parentForm = ParentForm;	//TFS 8713

			if (parentForm != null)
				parentForm.CancelButton = CancelButton;
		}

		/// <summary>
		/// Sends the ParseTemplate to the PrintLib.RunPrintEngine
		/// </summary>
		/// <param name="resultTemplate"></param>
		public bool RunPrintEngine(PrintFormat format, string printFileName, ParseTemplate resultTemplate, string currentUICulture)
		{
			if (resultTemplate == null)
				return false;

			PrintLibOptions options = new PrintLibOptions(new ParseTemplate[] { resultTemplate }, _estData.Xm8State, currentUICulture)
			{
				Format = format,
				LetterHead = LetterHeadEnum.IXRERIO_LH_None,
				WindowOwner = this,
				ErrorHandler = PrintLibUI.ErrorMessage,
				InfoHandler = PrintLibUI.InfoMessage,
				PrinterHandler = PrintLibUI.PrintToPrinter,
				PreviewHandler = PrintLibUI.PrintPreview
			};

			if (_prevPrintedReport)
			{
				options.PrintSettings = _prevPrintSettings;
			}

			SketchImageHandler SketchImageHandler2;
			SketchImageHandler SketchImageHandler1 = resultTemplate.GetSketchImageHandler(out SketchImageHandler2);
			options.SketchImageHandler1 = SketchImageHandler1;
			options.SketchImageHandler2 = SketchImageHandler2;

			bool success = PrintLib.RunPrintEngine(options, printFileName);
			
			if (success)
			{
				// Saved only on success. The as cast stores null if the engine returned settings
				// of another type.
				_prevPrintedReport = true;
			    _prevPrintSettings = options.PrintSettings as PrintSettingsWrapper;

				TransactionalEstimateAdmin.AddReportTransaction(_estData);
			}

			return success;
		}


		/// <summary>
		/// Shared across calls to RunPrintEngine for the life of the control; both stay unset until
		/// a print succeeds.
		/// </summary>
		private bool _prevPrintedReport = false;
		private PrintSettingsWrapper _prevPrintSettings = null;


		/// <summary>
		/// Runs the data engine for the specified report.
		/// </summary>
		/// <param name="reportName"></param>
		/// <param name="resultTemplate"></param>
		/// <returns></returns>
		internal bool RunDataEngine(string reportName, out ParseTemplate resultTemplate)
		{
			resultTemplate = null;

			if (reportName == "APPRAISAL_PLUS_EVVEZO" || reportName == "APPRAISAL_RECAP_EVVEZO")
			{
				AppraisalLossRecap LossRecap;
				string appName;
				bool reqFieldsMissing;

				if (reportName == "APPRAISAL_PLUS_EVVEZO")
				{
					AppraisalPlusDoc appPlusDoc = _estData.ClaimInfo.AppraisalPlus;
					LossRecap = appPlusDoc.LossRecap;
					appName = RS.XC_CM_PRINT_APP_PLUS;
					reqFieldsMissing = appPlusDoc.CauseOfLoss.Length == 0 ||
						appPlusDoc.Exclusions.Length == 0 || appPlusDoc.Salvage.Length == 0 ||
						appPlusDoc.OtherInsurance.Length == 0;
				}
				else
				{
					AppraisalRecapDoc recapDoc = _estData.ClaimInfo.AppraisalRecap;
					LossRecap = recapDoc.LossRecap;
					appName = RS.XC_CM_PRINT_APP_RECAP;
					reqFieldsMissing = recapDoc.CauseOfLoss.Length == 0 ||
						recapDoc.Exclusions.Length == 0 || recapDoc.Salvage.Length == 0;
				}

				//Bug 1302 fields
				bool blnMissingConsDeductible, blnMissingInsuredParticip;
				double dblEmpty;
				// A value counts as missing when its getter returns false; the value itself is
				// discarded.
				blnMissingConsDeductible = !LossRecap.GetConsideringDeductible(out dblEmpty);
				blnMissingInsuredParticip = !LossRecap.GetInsuredParticipation(out dblEmpty);

				if (_estData.Adm.CoverageLossInfo.IsCommercialTypePolicy)
				{
					if (_estData.Adm.CoverageLossInfo.Coverages.MoreThanOneStructuralType())
					{
						MessageBoxOld.Warning(this, RS.APPRAISAL_RPT_NOT_FOR_MULT_BUILDINGS(appName));
						return false;
					}
				}

				if (reqFieldsMissing)
				{
					MessageBoxOld.SeriousErrorNoParent(MSG_REQUIRED_FIELDS);
					return false;
				}
				//Bug 1302 make the fields mandatory
				if (reportName == "APPRAISAL_RECAP_EVVEZO")
				{
					// Builds one message that lists each missing piece. For example, an empty
					// initial string plus a missing deductible gives the base text, then the
					// initial part, then the deductible part, then the enter-data line naming the
					// report.
					if (LossRecap.InitialString.Length == 0 || 
						LossRecap.UponCompletionString.Length == 0 || 
						blnMissingConsDeductible || blnMissingInsuredParticip)
					{
						string msgMissingField = RS.XC_CM_PRINT_FIELDS_MISS_DATA;
						if (LossRecap.InitialString.Length == 0)
							msgMissingField += RS.XC_CM_PRINT_FIELDS_MISS_DATA_INITIAL ;
						if (LossRecap.UponCompletionString.Length == 0)
							msgMissingField += RS.XC_CM_PRINT_FIELDS_MISS_DATA_UPON_COMP;
						if (blnMissingConsDeductible)
							msgMissingField += RS.XC_CM_PRINT_FIELDS_MISS_DATA_CONSIDER_DED;
						if (blnMissingInsuredParticip)
							msgMissingField += RS.XC_CM_PRINT_FIELDS_MISS_DATA_INSURED_PART;
						
						msgMissingField += RS.XC_CM_PRINT_FIELDS_MISS_ENTER_DATA(appName);

						MessageBoxOld.SeriousErrorNoParent(msgMissingField);
						return false;
					}
				}

			}


			// The using block disposes the wait indicator on the early false return as well.
			using (WaitIndicator wait = new WaitIndicator())
			{

				ReportTemplateRec rec;
				if (!GetReportTemplateRec(reportName, out rec))
				{
					return false;
				}

				// The template is always built from the state object here. The record type only
				// sets the merged flag passed to Run.
				resultTemplate = new ParseTemplate(_estData, new ReportDocExt(rec.DocRec.Doc), Xm8State, null);

				bool isMergedEstClaimManager = rec.DocRec.Type == TemplateTypeEnum.CAExternalInvestigation;

				resultTemplate.Run(isMergedEstClaimManager, false);
			}
			return true;
		}

		/// <summary>
		/// Opens the Administrative screen specified by 'name'
		/// </summary>
		/// <param name="name"></param>
		internal void OpenAdminForm(string name)
		{
			if (name == TAG_RPT &&
				TagRpt != null)
			{
				TagRpt.ShowDialog(_printForm);
			}
			else if (name == "SF_PURCHASE_ORDER" && 
				PurchaseOrder != null)
			{
				PurchaseOrder.ShowDialog(_printForm);
			}
			else if (name == RPT_48_HR_INSPECTION)
			{
				using (Frm48HrInspection frmHrInsp = new Frm48HrInspection())
				{
					// Passed by ref, so the form can replace the control's estimate data
					// reference.
					frmHrInsp.Initialize(ref _estData, new ReportDocExt(_templateTbl.GetReportDoc(RPT_48_HR_INSPECTION)));
					frmHrInsp.ShowDialog(_printForm);
				}
			}

			//.NET 2.0 bug causing the form to close when closing admin tag report
			if (ParentForm != null)
                ParentForm.DialogResult = DialogResult.None;
		}

		/// <summary>
		/// Radio-style selection. It returns false when the item is already current, so the caller
		/// skips the switch. The previous item is unchecked and set back to regular font; a null
		/// item clears the selection and returns true.
		/// </summary>
		public bool CheckItem(ToolStripButton item)
		{
			if (_currentItem != null) 
			{
				if (_currentItem == item)
					return false;

				_currentItem.Checked = false;
				_currentItem.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			}

			_currentItem = item;
			
			if (item != null) 
			{
				_currentItem.Checked = true;
				_currentItem.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			}

			return true;
		}
		/// <summary>
		/// Panes switch only when CheckItem reports a change. The email switch also needs the email
		/// pane to exist. The parent cancel button is updated after each switch.
		/// </summary>
		private void SelectToolStripItem(ToolStripButton item)
		{
			if (CheckItem(item)) 
			{
				if (item == _tsbPrintRpts) 
				{
					if (_admEmailRpts != null)
						_admEmailRpts.Visible = false;
					
					_admPrintRpts.Visible = true;
					
					_admPrintRpts.Focus();
				} 
				else if (item == _tsbEmailRpts) 
				{
					if (_admEmailRpts != null)
					{
						_admPrintRpts.Visible = false;
						_admEmailRpts.Visible = true;
						_admEmailRpts.Focus();
					}
				}

				SetParentCancelButton();
			}
		}

		#endregion Methods	
	
		#region Events

		/// <summary>
		/// Both panes' close buttons close the hosting form, which ends the whole print UI.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			if (ParentForm != null)
				ParentForm.Close();
		}

		private void _toolStrip_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			// Separators are not ToolStripButtons, so clicks on them are ignored here.
			ToolStripButton item = e.ClickedItem as ToolStripButton;
			if (item != null) 
			{
				SelectToolStripItem(item);
			}
		}

		private void _toolStrip_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Fills the background with a vertical gradient from button highlight to menu bar
			// color.
			LinearGradientBrush brush = new LinearGradientBrush(_toolStrip.DisplayRectangle, 
				Color.FromKnownColor(KnownColor.ButtonHighlight), Color.FromKnownColor(KnownColor.MenuBar),
				LinearGradientMode.Vertical );

			Graphics g = e.Graphics;
			g.FillRectangle(brush, this.DisplayRectangle);		
		}

		private void RefreshXN(object sender, EventArgs e)
		{
			if (RefreshXactnet != null)
			{
				RefreshXactnet(sender, e);
			}
		}

	
        /// <summary>
        /// Tracks the checked toolbar button for CheckItem; it stays null until Initialize selects
        /// the print button.
        /// </summary>
        private ToolStripButton _currentItem = null;

		#endregion Events
	}
}
