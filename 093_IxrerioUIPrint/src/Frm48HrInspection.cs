/*
 * A dialog that shows claim, contact and claim-log details from an estimate next to editable
 * 48-hour inspection fields, and either saves those fields or produces a report from them. After
 * construction, Initialize must be called: it stores the estimate and report document, sets
 * whether Upload is visible and fills the controls through PopulateForm. OK validates the crew
 * dispatch date and saves into the live estimate. View, Print and Upload instead clone the
 * estimate, save the edits into the clone, and hand the clone on, so those paths leave the live
 * estimate's inspection data unchanged.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.UI;
using Core.UI.Extended;
using Core.UI.WinForms;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.UI.Low;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.UI.Global;
using Ixrerio.Data.Contact;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.UI.Print
{
	public class Frm48HrInspection : Xm8Form
	{
		/// <summary>
		/// Live estimate set by Initialize; only OK writes the edited inspection fields into it,
		/// while the other actions clone it.
		/// </summary>
		private EstData _estData;
		/// <summary>
		/// Report document used to parse the report template and to name and describe an uploaded
		/// report.
		/// </summary>
		private ReportDocExt _rptDocExt;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label _lbInsured;
		private System.Windows.Forms.Label _lbAdj;
		private System.Windows.Forms.Label _lbEstimator;
		private System.Windows.Forms.Label _lbClaimNum;
		private System.Windows.Forms.Label _lbTOLDesc;
		private System.Windows.Forms.GroupBox _gbClaimLog;
		private System.Windows.Forms.Label _lbDateLoss;
		private System.Windows.Forms.Label _lbDateRec;
		private System.Windows.Forms.Label _lbDateCont;
		private System.Windows.Forms.Label _lbDateInsp;
		private System.Windows.Forms.Label _lbDateEntered;
		private System.Windows.Forms.Label _lbEmServices;
		private System.Windows.Forms.TextBox _tbEmServices;
		private System.Windows.Forms.Label _lbCauseDamage;
		private System.Windows.Forms.TextBox _tbCauseDamage;
		private System.Windows.Forms.TextBox _tbContents;
		private System.Windows.Forms.Label _lbContents;
		private System.Windows.Forms.TextBox _tbStructural;
		private System.Windows.Forms.Label _lbStructural;
		private System.Windows.Forms.TextBox _tbComments;
		private System.Windows.Forms.Label _lbComments;
		private System.Windows.Forms.TextBox _tbQuantum;
		private System.Windows.Forms.Label _lbQuantum;
		private System.Windows.Forms.TextBox _tbPreexisting;
		private System.Windows.Forms.Label _lbPreexisting;
		private System.Windows.Forms.Button _btnView;
		private System.Windows.Forms.Button _btnPrint;
		private System.Windows.Forms.Button _btnUpload;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Label _lbPhoneNum;
		/// <summary>
		/// The dispatch date and time are edited separately here and combined into one XWDateTime
		/// in Save.
		/// </summary>
		private DropDownDateEditor _dtCrew;
		private TimeEditor _tmCrew;
		private System.Windows.Forms.Label _lbDtRec;
		private System.Windows.Forms.Label _lbDtLoss;
		private System.Windows.Forms.Label _lbDtBelrinex;
		private System.Windows.Forms.Label _lbDtDis;
		private System.Windows.Forms.Label _lbDtIns;
		private System.Windows.Forms.Label _lbAdjFileNum;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label _lbDtCont;

		#region Constructor, Initialize, and PopulateForm
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// 	Construct the form.
		/// </summary>
		/// -----------------------------------------------------------------------------
		public Frm48HrInspection()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		/// <summary>
		/// Initializes the admin report based on the estimate data.
		/// </summary>
		public void Initialize(ref EstData estData, ReportDocExt rptDocExt)
		{
			base.Initialize(estData.Xm8State);
			_estData = estData;
			_rptDocExt = rptDocExt;
			// An XactNet address containing the delimiter counts as a reassignment; Upload is
			// shown only for assignments that are not reassignments.
			bool isXactNetReassignment = _estData.Info.XactnetAddr.IndexOf(Core.Busi.SmartObjects.SmartObject.XactNetAddressDelimiter) != -1;
			_btnUpload.Visible = _estData.Info.IsAsgn && !isXactNetReassignment;

			// Runs last because it reads the _estData just assigned.
			PopulateForm();
		}

		/// -----------------------------------------------------------------------------
		/// <summary>
		/// 	Populates the form with estimate data for the claims log section.
		/// </summary>
		/// -----------------------------------------------------------------------------
		private void PopulateForm()
		{
			AdmDoc admDoc = _estData.Adm;
			Forty8HrInspection inspectionDoc = _estData.Forty8HrInspectionDoc;

			_lbInsured.Text = _estData.Contacts.Client.Name;
			_lbClaimNum.Text = admDoc.CoverageLossInfo.Claim;
			_lbAdj.Text = _estData.Contacts.ClaimRep.Name;
			_lbAdjFileNum.Text = _estData.Adm.FileNumber;
			_lbTOLDesc.Text = admDoc.CoverageLossInfo.TOLDesc;
			_lbEstimator.Text = _estData.Contacts.Estimator.Name;

			PhoneDoc phoneDoc;
			// When no primary phone is found the phone label keeps its designer text, which is
			// empty.
			if (_estData.Contacts.Estimator.ContactMethods.GetPrimaryPhone(out phoneDoc))
				_lbPhoneNum.Text = phoneDoc.GetFullPhoneNumber(false);

			// Each claim-log date shows "N/A" when its value is empty.
			_lbDateLoss.Text = GetDateTimeString(admDoc.DateOfLoss);
			_lbDateRec.Text = GetDateTimeString(admDoc.DateReceived);
			_lbDateCont.Text = GetDateTimeString(admDoc.DateContacted);
			_lbDateInsp.Text = GetDateTimeString(admDoc.DateInspected);
			_lbDateEntered.Text = GetDateTimeString(admDoc.DateEntered);

			XWDateTime crew = inspectionDoc.DateTimeEmCrewDispatched;
			// Zero ticks means no dispatch was recorded, so both editors are cleared instead.
			if (crew.Ticks > 0)
			{
				_dtCrew.Date = crew;
				// The time editor gets a full copy with the matching save format; with no saved
				// time it gets a value built from year, month and day only.
				if (crew.SavesTime)
					_tmCrew.Time = new XWDateTime(crew.Year,
						crew.Month, crew.Day, crew.Hour,
						crew.Minute, crew.Second,
						(crew.SavesTimeZone ?
						SaveFormat.DateTimeZone : SaveFormat.DateTime));
				else
					_tmCrew.Time = new XWDateTime(crew.Year,
						crew.Month, crew.Day);
			} // end if (crew.Ticks > 0)
			else
			{
				_dtCrew.Text = "";
				_tmCrew.Time = new XWDateTime();
			} // end else

			_tbEmServices.Text = inspectionDoc.EmergencyServices;
			_tbCauseDamage.Text = inspectionDoc.CauseOfDamage;
			_tbStructural.Text = inspectionDoc.StructuralDamage;
			_tbContents.Text = inspectionDoc.ContentsDamage;
			_tbPreexisting.Text = inspectionDoc.PreExistingDamage;
			_tbQuantum.Text = inspectionDoc.Quantum;
			_tbComments.Text = inspectionDoc.AdditionalComments;
		} // end PopulateForm

		/// <summary>
		/// Given an XWDateTime, returns a string representation.
		/// </summary>
		private static string GetDateTimeString(XWDateTime dt)
		{
			if (dt.IsEmpty)
				return "N/A";
			// Date as MM/dd/yyyy, followed by a space and the current culture's short time pattern
			// only when a time is saved.
			string s = dt.DateTime.ToString("MM/dd/yyyy");
			if (dt.SavesTime)
				s += ( " " + dt.DateTime.ToString("t"));
			return s;
		} // end GetDateTimeString

		#endregion

		/// -----------------------------------------------------------------------------
		/// <summary>
		/// 	Save data from the UI into the estimate data.
		/// </summary>
		/// -----------------------------------------------------------------------------
		private void Save(EstData estData)
		{
			// Writes into whichever estimate it is given: the live one from OK, or a clone from
			// View, Print and Upload.
			Forty8HrInspection inspectionDoc = estData.Forty8HrInspectionDoc;

			if (_dtCrew.Date.IsEmpty == false)
			{
				// With no time entered only the date is stored; otherwise the date parts are
				// joined with the editor's hour, minute, second and save format.
				if (_tmCrew.Time.SavesTime == false)
					inspectionDoc.DateTimeEmCrewDispatched = _dtCrew.Date;
				else
					inspectionDoc.DateTimeEmCrewDispatched =
						new XWDateTime(_dtCrew.Date.Year,
										_dtCrew.Date.Month, _dtCrew.Date.Day,
										_tmCrew.Time.Hour, _tmCrew.Time.Minute,
										_tmCrew.Time.Second, _tmCrew.Time.SaveFormat);
			} // end if (_dtCrew.Date.IsEmpty == false)
			else // _dtCrew.Date.IsEmpty
				inspectionDoc.DateTimeEmCrewDispatched = new XWDateTime();

			inspectionDoc.EmergencyServices = _tbEmServices.Text;
			inspectionDoc.CauseOfDamage = _tbCauseDamage.Text;
			inspectionDoc.StructuralDamage = _tbStructural.Text;
			inspectionDoc.ContentsDamage = _tbContents.Text;
			inspectionDoc.PreExistingDamage = _tbPreexisting.Text;
			inspectionDoc.Quantum = _tbQuantum.Text;
			inspectionDoc.AdditionalComments = _tbComments.Text;
		} // end Save()

		/// <summary>
		/// Both callers pass null for currentUICurrent.
		/// </summary>
		private void GenerateReport(PrintFormat format, string currentUICurrent)
		{
			using (WaitIndicator wi = new WaitIndicator())
			{
				//We need to make a clone of the estimate so that
				//changes to the 48-hr report data do not affect the
				//main estimate data itself.
				string errMsg;
				EstData estDataClone;
				// A failed clone ends the action silently; errMsg is not shown.
				if (_estData.Clone(out estDataClone, out errMsg) == false)
				{
					return;
				}
				// Saves the unsaved edits into the clone so the report reflects what is on screen.
				Save(estDataClone);

				ParseTemplate parseTemp = new ParseTemplate(estDataClone, _rptDocExt, true, currentUICurrent);
				parseTemp.Run(false, false);
				// Closes the wait indicator before the print engine opens preview or printer
				// windows; the using block disposes it again on exit.
				wi.Dispose();

				PrintLibOptions options = new PrintLibOptions(
					new ParseTemplate[] { parseTemp }, _estData.Xm8State, currentUICurrent)
					{ Format = format, WindowOwner = this,
						PreviewHandler = new PrintViewerHandler(Ixrerio.UI.PrintLib.PrintLibUI.PrintPreview),
						PrinterHandler = new PrintToPrinterHandler(Ixrerio.UI.PrintLib.PrintLibUI.PrintToPrinter),
						ErrorHandler = new PrintMessageHandler(Ixrerio.UI.PrintLib.PrintLibUI.ErrorMessage),
						InfoHandler = new PrintMessageHandler(Ixrerio.UI.PrintLib.PrintLibUI.InfoMessage),
					};
				PrintLib.RunPrintEngine(options, string.Empty);

				// The report transaction is recorded on the live estimate, not the clone, after
				// the print engine returns.
				TransactionalEstimateAdmin.AddReportTransaction(_estData);
			} // end using (wi)
		} // end GenerateReport

		/// <summary>
		/// Builds the layout, adds the claim-log controls to their group box and wires the
		/// crew-date and button events. Cancel has DialogResult.Cancel and no handler, so closing
		/// with it discards edits.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this._lbInsured = new System.Windows.Forms.Label();
			this._lbAdj = new System.Windows.Forms.Label();
			this._lbEstimator = new System.Windows.Forms.Label();
			this._lbClaimNum = new System.Windows.Forms.Label();
			this._lbTOLDesc = new System.Windows.Forms.Label();
			this._lbPhoneNum = new System.Windows.Forms.Label();
			this._gbClaimLog = new System.Windows.Forms.GroupBox();
			this._tmCrew = new Core.UI.Extended.TimeEditor();
			this._dtCrew = new Core.UI.Extended.DropDownDateEditor();
			this._lbDateEntered = new System.Windows.Forms.Label();
			this._lbDateInsp = new System.Windows.Forms.Label();
			this._lbDateCont = new System.Windows.Forms.Label();
			this._lbDateRec = new System.Windows.Forms.Label();
			this._lbDateLoss = new System.Windows.Forms.Label();
			this._lbDtBelrinex = new System.Windows.Forms.Label();
			this._lbDtDis = new System.Windows.Forms.Label();
			this._lbDtIns = new System.Windows.Forms.Label();
			this._lbDtCont = new System.Windows.Forms.Label();
			this._lbDtRec = new System.Windows.Forms.Label();
			this._lbDtLoss = new System.Windows.Forms.Label();
			this._lbEmServices = new System.Windows.Forms.Label();
			this._tbEmServices = new System.Windows.Forms.TextBox();
			this._tbCauseDamage = new System.Windows.Forms.TextBox();
			this._lbCauseDamage = new System.Windows.Forms.Label();
			this._tbContents = new System.Windows.Forms.TextBox();
			this._lbContents = new System.Windows.Forms.Label();
			this._tbStructural = new System.Windows.Forms.TextBox();
			this._lbStructural = new System.Windows.Forms.Label();
			this._tbComments = new System.Windows.Forms.TextBox();
			this._lbComments = new System.Windows.Forms.Label();
			this._tbQuantum = new System.Windows.Forms.TextBox();
			this._lbQuantum = new System.Windows.Forms.Label();
			this._tbPreexisting = new System.Windows.Forms.TextBox();
			this._lbPreexisting = new System.Windows.Forms.Label();
			this._btnView = new System.Windows.Forms.Button();
			this._btnPrint = new System.Windows.Forms.Button();
			this._btnUpload = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOk = new System.Windows.Forms.Button();
			this._lbAdjFileNum = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this._gbClaimLog.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(14, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(150, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "Insured:";
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(14, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(150, 14);
			this.label2.TabIndex = 2;
			this.label2.Text = "Claim #:";
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(14, 58);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(150, 14);
			this.label3.TabIndex = 4;
			this.label3.Text = "Adjuster:";
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(14, 105);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(150, 14);
			this.label4.TabIndex = 6;
			this.label4.Text = "Type of Damage:";
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(14, 125);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(150, 14);
			this.label5.TabIndex = 8;
			this.label5.Text = "Estimator:";
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(14, 150);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(150, 14);
			this.label6.TabIndex = 10;
			this.label6.Text = "Phone #:";
			// 
			// _lbInsured
			// 
			this._lbInsured.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbInsured.Location = new System.Drawing.Point(166, 14);
			this._lbInsured.Name = "_lbInsured";
			this._lbInsured.Size = new System.Drawing.Size(292, 14);
			this._lbInsured.TabIndex = 1;
			// 
			// _lbAdj
			// 
			this._lbAdj.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbAdj.Location = new System.Drawing.Point(166, 58);
			this._lbAdj.Name = "_lbAdj";
			this._lbAdj.Size = new System.Drawing.Size(292, 14);
			this._lbAdj.TabIndex = 5;
			// 
			// _lbEstimator
			// 
			this._lbEstimator.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbEstimator.Location = new System.Drawing.Point(166, 125);
			this._lbEstimator.Name = "_lbEstimator";
			this._lbEstimator.Size = new System.Drawing.Size(292, 14);
			this._lbEstimator.TabIndex = 9;
			// 
			// _lbClaimNum
			// 
			this._lbClaimNum.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbClaimNum.Location = new System.Drawing.Point(166, 39);
			this._lbClaimNum.Name = "_lbClaimNum";
			this._lbClaimNum.Size = new System.Drawing.Size(292, 14);
			this._lbClaimNum.TabIndex = 3;
			// 
			// _lbTOLDesc
			// 
			this._lbTOLDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbTOLDesc.Location = new System.Drawing.Point(166, 105);
			this._lbTOLDesc.Name = "_lbTOLDesc";
			this._lbTOLDesc.Size = new System.Drawing.Size(292, 14);
			this._lbTOLDesc.TabIndex = 7;
			// 
			// _lbPhoneNum
			// 
			this._lbPhoneNum.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbPhoneNum.Location = new System.Drawing.Point(166, 150);
			this._lbPhoneNum.Name = "_lbPhoneNum";
			this._lbPhoneNum.Size = new System.Drawing.Size(292, 14);
			this._lbPhoneNum.TabIndex = 11;
			// 
			// _gbClaimLog
			// 
			this._gbClaimLog.Controls.Add(this._tmCrew);
			this._gbClaimLog.Controls.Add(this._dtCrew);
			this._gbClaimLog.Controls.Add(this._lbDateEntered);
			this._gbClaimLog.Controls.Add(this._lbDateInsp);
			this._gbClaimLog.Controls.Add(this._lbDateCont);
			this._gbClaimLog.Controls.Add(this._lbDateRec);
			this._gbClaimLog.Controls.Add(this._lbDateLoss);
			this._gbClaimLog.Controls.Add(this._lbDtBelrinex);
			this._gbClaimLog.Controls.Add(this._lbDtDis);
			this._gbClaimLog.Controls.Add(this._lbDtIns);
			this._gbClaimLog.Controls.Add(this._lbDtCont);
			this._gbClaimLog.Controls.Add(this._lbDtRec);
			this._gbClaimLog.Controls.Add(this._lbDtLoss);
			this._gbClaimLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbClaimLog.Location = new System.Drawing.Point(464, 14);
			this._gbClaimLog.Name = "_gbClaimLog";
			this._gbClaimLog.Size = new System.Drawing.Size(372, 152);
			this._gbClaimLog.TabIndex = 12;
			this._gbClaimLog.TabStop = false;
			this._gbClaimLog.Text = "Claim Log";
			// 
			// _tmCrew
			// 
			this._tmCrew.BackGroundImageBegin = null;
			this._tmCrew.BackGroundImageEnd = null;
			this._tmCrew.BorderAdjustX = 1;
			this._tmCrew.BorderAdjustY = 1;
			this._tmCrew.Location = new System.Drawing.Point(288, 104);
			this._tmCrew.MinuteIncrement = 1;
			this._tmCrew.Name = "_tmCrew";
			this._tmCrew.Size = new System.Drawing.Size(78, 20);
			this._tmCrew.TabIndex = 10;
			this._tmCrew.TreatSpacesAsSpecial = true;
			// 
			// _dtCrew
			// 
			this._dtCrew.AllowFutureDate = false;
			this._dtCrew.BackGroundImageBegin = null;
			this._dtCrew.BackGroundImageEnd = null;
			this._dtCrew.BorderAdjustX = 1;
			this._dtCrew.BorderAdjustY = 1;
			this._dtCrew.Location = new System.Drawing.Point(185, 104);
			this._dtCrew.Name = "_dtCrew";
			this._dtCrew.SearchRight = true;
			this._dtCrew.Size = new System.Drawing.Size(100, 20);
			this._dtCrew.TabIndex = 9;
			this._dtCrew.TreatSpacesAsSpecial = true;
			this._dtCrew.TextChanged += new System.EventHandler(this._dtCrew_TextChanged);
			this._dtCrew.Validating += new System.ComponentModel.CancelEventHandler(this._dtCrew_Validating);
			// 
			// _lbDateEntered
			// 
			this._lbDateEntered.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDateEntered.Location = new System.Drawing.Point(208, 130);
			this._lbDateEntered.Name = "_lbDateEntered";
			this._lbDateEntered.Size = new System.Drawing.Size(152, 14);
			this._lbDateEntered.TabIndex = 12;
			this._lbDateEntered.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lbDateInsp
			// 
			this._lbDateInsp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDateInsp.Location = new System.Drawing.Point(208, 84);
			this._lbDateInsp.Name = "_lbDateInsp";
			this._lbDateInsp.Size = new System.Drawing.Size(152, 14);
			this._lbDateInsp.TabIndex = 7;
			this._lbDateInsp.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lbDateCont
			// 
			this._lbDateCont.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDateCont.Location = new System.Drawing.Point(208, 62);
			this._lbDateCont.Name = "_lbDateCont";
			this._lbDateCont.Size = new System.Drawing.Size(152, 14);
			this._lbDateCont.TabIndex = 5;
			this._lbDateCont.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lbDateRec
			// 
			this._lbDateRec.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDateRec.Location = new System.Drawing.Point(208, 40);
			this._lbDateRec.Name = "_lbDateRec";
			this._lbDateRec.Size = new System.Drawing.Size(152, 14);
			this._lbDateRec.TabIndex = 3;
			this._lbDateRec.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lbDateLoss
			// 
			this._lbDateLoss.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDateLoss.Location = new System.Drawing.Point(208, 18);
			this._lbDateLoss.Name = "_lbDateLoss";
			this._lbDateLoss.Size = new System.Drawing.Size(152, 14);
			this._lbDateLoss.TabIndex = 1;
			this._lbDateLoss.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lbDtBelrinex
			// 
			this._lbDtBelrinex.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDtBelrinex.Location = new System.Drawing.Point(10, 130);
			this._lbDtBelrinex.Name = "_lbDtBelrinex";
			this._lbDtBelrinex.Size = new System.Drawing.Size(168, 14);
			this._lbDtBelrinex.TabIndex = 11;
			this._lbDtBelrinex.Text = "Date Entered:";
			// 
			// _lbDtDis
			// 
			this._lbDtDis.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDtDis.Location = new System.Drawing.Point(10, 106);
			this._lbDtDis.Name = "_lbDtDis";
			this._lbDtDis.Size = new System.Drawing.Size(168, 14);
			this._lbDtDis.TabIndex = 8;
			this._lbDtDis.Text = "Date Emergency Crew Dispatched:";
			// 
			// _lbDtIns
			// 
			this._lbDtIns.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDtIns.Location = new System.Drawing.Point(10, 84);
			this._lbDtIns.Name = "_lbDtIns";
			this._lbDtIns.Size = new System.Drawing.Size(168, 14);
			this._lbDtIns.TabIndex = 6;
			this._lbDtIns.Text = "Date Inspected:";
			// 
			// _lbDtCont
			// 
			this._lbDtCont.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDtCont.Location = new System.Drawing.Point(10, 62);
			this._lbDtCont.Name = "_lbDtCont";
			this._lbDtCont.Size = new System.Drawing.Size(168, 14);
			this._lbDtCont.TabIndex = 4;
			this._lbDtCont.Text = "Date Insured Contacted:";
			// 
			// _lbDtRec
			// 
			this._lbDtRec.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDtRec.Location = new System.Drawing.Point(10, 40);
			this._lbDtRec.Name = "_lbDtRec";
			this._lbDtRec.Size = new System.Drawing.Size(168, 14);
			this._lbDtRec.TabIndex = 2;
			this._lbDtRec.Text = "Date Assignment Received:";
			// 
			// _lbDtLoss
			// 
			this._lbDtLoss.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDtLoss.Location = new System.Drawing.Point(10, 18);
			this._lbDtLoss.Name = "_lbDtLoss";
			this._lbDtLoss.Size = new System.Drawing.Size(168, 14);
			this._lbDtLoss.TabIndex = 0;
			this._lbDtLoss.Text = "Date of Loss:";
			// 
			// _lbEmServices
			// 
			this._lbEmServices.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbEmServices.Location = new System.Drawing.Point(14, 180);
			this._lbEmServices.Name = "_lbEmServices";
			this._lbEmServices.Size = new System.Drawing.Size(692, 14);
			this._lbEmServices.TabIndex = 13;
			this._lbEmServices.Text = "Emergency Services (brief description of services performed)";
			// 
			// _tbEmServices
			// 
			this._tbEmServices.Location = new System.Drawing.Point(14, 194);
			this._tbEmServices.MaxLength = 500;
			this._tbEmServices.Multiline = true;
			this._tbEmServices.Name = "_tbEmServices";
			this._tbEmServices.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._tbEmServices.Size = new System.Drawing.Size(820, 46);
			this._tbEmServices.TabIndex = 14;
			// 
			// _tbCauseDamage
			// 
			this._tbCauseDamage.Location = new System.Drawing.Point(14, 258);
			this._tbCauseDamage.MaxLength = 500;
			this._tbCauseDamage.Multiline = true;
			this._tbCauseDamage.Name = "_tbCauseDamage";
			this._tbCauseDamage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._tbCauseDamage.Size = new System.Drawing.Size(820, 46);
			this._tbCauseDamage.TabIndex = 16;
			// 
			// _lbCauseDamage
			// 
			this._lbCauseDamage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbCauseDamage.Location = new System.Drawing.Point(14, 244);
			this._lbCauseDamage.Name = "_lbCauseDamage";
			this._lbCauseDamage.Size = new System.Drawing.Size(692, 14);
			this._lbCauseDamage.TabIndex = 15;
			this._lbCauseDamage.Text = "Cause of Damage (brief description of cause of loss)";
			// 
			// _tbContents
			// 
			this._tbContents.Location = new System.Drawing.Point(14, 386);
			this._tbContents.MaxLength = 500;
			this._tbContents.Multiline = true;
			this._tbContents.Name = "_tbContents";
			this._tbContents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._tbContents.Size = new System.Drawing.Size(820, 46);
			this._tbContents.TabIndex = 20;
			// 
			// _lbContents
			// 
			this._lbContents.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbContents.Location = new System.Drawing.Point(14, 372);
			this._lbContents.Name = "_lbContents";
			this._lbContents.Size = new System.Drawing.Size(692, 14);
			this._lbContents.TabIndex = 19;
			this._lbContents.Text = "Resulting Contents Damage (brief description of damages)";
			// 
			// _tbStructural
			// 
			this._tbStructural.Location = new System.Drawing.Point(14, 322);
			this._tbStructural.MaxLength = 500;
			this._tbStructural.Multiline = true;
			this._tbStructural.Name = "_tbStructural";
			this._tbStructural.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._tbStructural.Size = new System.Drawing.Size(820, 46);
			this._tbStructural.TabIndex = 18;
			// 
			// _lbStructural
			// 
			this._lbStructural.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbStructural.Location = new System.Drawing.Point(14, 308);
			this._lbStructural.Name = "_lbStructural";
			this._lbStructural.Size = new System.Drawing.Size(692, 14);
			this._lbStructural.TabIndex = 17;
			this._lbStructural.Text = "Resulting Structural Damage (brief description of damages)";
			// 
			// _tbComments
			// 
			this._tbComments.Location = new System.Drawing.Point(14, 578);
			this._tbComments.MaxLength = 500;
			this._tbComments.Multiline = true;
			this._tbComments.Name = "_tbComments";
			this._tbComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._tbComments.Size = new System.Drawing.Size(820, 46);
			this._tbComments.TabIndex = 26;
			// 
			// _lbComments
			// 
			this._lbComments.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbComments.Location = new System.Drawing.Point(14, 564);
			this._lbComments.Name = "_lbComments";
			this._lbComments.Size = new System.Drawing.Size(692, 14);
			this._lbComments.TabIndex = 25;
			this._lbComments.Text = "Comments";
			// 
			// _tbQuantum
			// 
			this._tbQuantum.Location = new System.Drawing.Point(14, 514);
			this._tbQuantum.MaxLength = 500;
			this._tbQuantum.Multiline = true;
			this._tbQuantum.Name = "_tbQuantum";
			this._tbQuantum.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._tbQuantum.Size = new System.Drawing.Size(820, 46);
			this._tbQuantum.TabIndex = 24;
			// 
			// _lbQuantum
			// 
			this._lbQuantum.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbQuantum.Location = new System.Drawing.Point(14, 500);
			this._lbQuantum.Name = "_lbQuantum";
			this._lbQuantum.Size = new System.Drawing.Size(692, 14);
			this._lbQuantum.TabIndex = 23;
			this._lbQuantum.Text = "Quantum of Loss (state your opinion on estimated emergency and repair costs)";
			// 
			// _tbPreexisting
			// 
			this._tbPreexisting.Location = new System.Drawing.Point(14, 450);
			this._tbPreexisting.MaxLength = 500;
			this._tbPreexisting.Multiline = true;
			this._tbPreexisting.Name = "_tbPreexisting";
			this._tbPreexisting.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._tbPreexisting.Size = new System.Drawing.Size(820, 46);
			this._tbPreexisting.TabIndex = 22;
			// 
			// _lbPreexisting
			// 
			this._lbPreexisting.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbPreexisting.Location = new System.Drawing.Point(14, 436);
			this._lbPreexisting.Name = "_lbPreexisting";
			this._lbPreexisting.Size = new System.Drawing.Size(692, 14);
			this._lbPreexisting.TabIndex = 21;
			this._lbPreexisting.Text = "Pre-existing Damage That May Affect Claim";
			// 
			// _btnView
			// 
			this._btnView.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnView.Location = new System.Drawing.Point(14, 642);
			this._btnView.Name = "_btnView";
			this._btnView.Size = new System.Drawing.Size(75, 23);
			this._btnView.TabIndex = 27;
			this._btnView.Text = "&View";
			this._btnView.Click += new System.EventHandler(this._btnView_Click);
			// 
			// _btnPrint
			// 
			this._btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPrint.Location = new System.Drawing.Point(98, 642);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(75, 23);
			this._btnPrint.TabIndex = 28;
			this._btnPrint.Text = "&Print";
			this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
			// 
			// _btnUpload
			// 
			this._btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnUpload.Location = new System.Drawing.Point(184, 642);
			this._btnUpload.Name = "_btnUpload";
			this._btnUpload.Size = new System.Drawing.Size(75, 23);
			this._btnUpload.TabIndex = 29;
			this._btnUpload.Text = "&Upload";
			this._btnUpload.Click += new System.EventHandler(this._btnUpload_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(760, 642);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 31;
			this._btnCancel.Text = "Cancel";
			// 
			// _btnOk
			// 
			this._btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOk.Location = new System.Drawing.Point(674, 642);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(75, 23);
			this._btnOk.TabIndex = 30;
			this._btnOk.Text = "OK";
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			// 
			// _lbAdjFileNum
			// 
			this._lbAdjFileNum.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbAdjFileNum.Location = new System.Drawing.Point(166, 76);
			this._lbAdjFileNum.Name = "_lbAdjFileNum";
			this._lbAdjFileNum.Size = new System.Drawing.Size(292, 14);
			this._lbAdjFileNum.TabIndex = 33;
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(14, 76);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(150, 14);
			this.label8.TabIndex = 32;
			this.label8.Text = "Your File #:";
			// 
			// Frm48HrInspection
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(848, 672);
			this.Controls.Add(this._lbAdjFileNum);
			this.Controls.Add(this.label8);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._btnUpload);
			this.Controls.Add(this._btnPrint);
			this.Controls.Add(this._btnView);
			this.Controls.Add(this._tbComments);
			this.Controls.Add(this._tbQuantum);
			this.Controls.Add(this._tbPreexisting);
			this.Controls.Add(this._tbContents);
			this.Controls.Add(this._tbStructural);
			this.Controls.Add(this._tbCauseDamage);
			this.Controls.Add(this._tbEmServices);
			this.Controls.Add(this._lbComments);
			this.Controls.Add(this._lbQuantum);
			this.Controls.Add(this._lbPreexisting);
			this.Controls.Add(this._lbContents);
			this.Controls.Add(this._lbStructural);
			this.Controls.Add(this._lbCauseDamage);
			this.Controls.Add(this._lbEmServices);
			this.Controls.Add(this._gbClaimLog);
			this.Controls.Add(this._lbPhoneNum);
			this.Controls.Add(this._lbTOLDesc);
			this.Controls.Add(this._lbClaimNum);
			this.Controls.Add(this._lbEstimator);
			this.Controls.Add(this._lbAdj);
			this.Controls.Add(this._lbInsured);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Frm48HrInspection";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "48hr Inspection Report";
			this._gbClaimLog.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region Event Handlers
		private void _dtCrew_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Blocks leaving the date editor while the date is invalid, passing the dispatch
			// label's text in quotes.
			if (_dtCrew.ValidateDate(true, "\"" + _lbDtDis.Text + "\"") == false)
				e.Cancel = true;
		} // end _dtCrew_Validating

		private void _dtCrew_TextChanged(object sender, System.EventArgs e)
		{
			// An empty date or one that fails the silent check also clears the time, so a time
			// never stays without a valid date.
			if ((_dtCrew.Date.IsEmpty ||
				!_dtCrew.ValidateDate(false, string.Empty)))
			{
				_tmCrew.Time = new XWDateTime();
			}
			// Keeps focus on the date editor after every text change.
			_dtCrew.Focus();
		} // end _dtCrew_TextChanged

		private void _btnOk_Click(object sender, System.EventArgs e)
		{
			// Repeats the dispatch-date check because OK can be pressed with the Enter key as the
			// AcceptButton; on failure the dialog stays open.
			if (!_dtCrew.ValidateDate(true, "\"" + _lbDtDis.Text + "\""))
				return;

			// Saves into the live estimate before closing with DialogResult.OK.
			Save(_estData);
			this.DialogResult = DialogResult.OK;
			this.Close();
		} // end _btnOk_Click

		private void _btnView_Click(object sender, System.EventArgs e)
		{
			GenerateReport(PrintFormat.View, null);
		} // end _btnView_Click

		private void _btnPrint_Click(object sender, System.EventArgs e)
		{
			GenerateReport(PrintFormat.Printer, null);
		} // end _btnPrint_Click

		private void _btnUpload_Click(object sender, System.EventArgs e)
		{
			// Upload works only when this dialog is owned by a PrintForm; otherwise the
			// print-failed message is shown.
			PrintForm printWinOwner = this.Owner as PrintForm;
			if (printWinOwner == null)
			{
				MessageBoxOld.Info(this, RS.PRINT_UI_PRINT_FAILED);
				return;
			}

			using (WaitIndicator wi = new WaitIndicator())
			{
				string temp;
				MultiLangString ml;
				string docType, docDesc;
				// With a name and a multi-language description, the description is taken in the
				// translator's culture; otherwise the document name is used for both type and
				// description.
				if (_rptDocExt.Doc.GetNameAndDesc(out temp, out ml))
				{
					docType = temp;
					docDesc = ml.GetString(this.Xm8State.Translator.Culture);
				}
				else
				{
					_rptDocExt.Doc.GetName(out temp);
					docType = temp;
					docDesc = docType;
				}

				//We must upload a copy of the clone, not the actual 48-hr data,
				//because once it's uploaded, it becomes read-only
				string errMsg;
				EstData estDataClone;
				// As in GenerateReport, a failed clone ends the upload without a message.
				if (_estData.Clone(out estDataClone, out errMsg) == false)
				{
					return;
				}
				Save(estDataClone);
				// The owner's upload result picks between the upload-complete and print-failed
				// messages.
				if ( printWinOwner.UploadAdminReport(docType, docDesc, estDataClone, null) )
					MessageBoxOld.Info(this, RS.PRINT_UI_UPLOAD_COMPLETE);
				else
					MessageBoxOld.Info(this, RS.PRINT_UI_PRINT_FAILED);
			} // end using (wi = new WaitIndicator())
		} // end _btnUpload_Click
		#endregion
	} // end class Frm48HrInspection
} // end namespace Ixrerio.UI.Print
