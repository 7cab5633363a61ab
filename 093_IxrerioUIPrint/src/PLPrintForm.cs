/*
 * Lets the user choose a price-list report template, set filters for which items to include, and
 * then preview, print, export or e-mail the report. The caller must run Initialize first, because
 * it sets the price list, the report template table and the selected-category list that the other
 * methods use. The View and Print buttons and the export menu items all go through Print. Print
 * locks the chosen template, builds filter settings from the checkboxes with GetSettings and runs
 * the print engine. The report combo's selection handler decides whether the filter groups are
 * shown at all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.Reporting;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.Low;
using Ixrerio.Busi.PL;
using Ixrerio.UI.PrintLib;
using Ixrerio.Rpt.PLAB;
namespace Ixrerio.UI.Print
{

	/// <summary>
	/// A WinForms dialog that can also be hosted inside another window. Most filter groups have an
	/// "All" checkbox; while it is checked, its sub-options are forced on and disabled.
	/// </summary>
	public class PLPrintForm : Xm8Form
	{
		/// <summary>
		/// Public constant naming a report; nothing in this class reads it.
		/// </summary>
		public const string DEFAULT_PL_REPORT = "PL_BOOK_REPORT_W_DIV_BD";

        private Core.Interface.ITables.IReportTemplate _templateTbl;
		private Ixrerio.Busi.PL.PriceList _pl;
		private Core.Rpt.Data.PrintFormat _printFormat;
		/// <summary>
		/// Report name for the current print run; Print copies it from _selectedReport.
		/// </summary>
		private string _reportName = "";
		private string _printFileName = "";
		/// <summary>
		/// Category codes picked in the category list dialog; used only when the Select radio
		/// button is on.
		/// </summary>
		private List<string> _markedCats;
		/// <summary>
		/// Code and description pairs for the price list's categories, built on the first use of
		/// the category picker and reused after that.
		/// </summary>
		private List<string[]> _cats;
		private string _defaultReportName = "";
		private ReportDoc _rptDoc;
		/// <summary>
		/// Name value of the report combo row that is currently selected; empty until the first
		/// selection.
		/// </summary>
		private string _selectedReport = "";
		private ContextMenuStrip _exportMenuStrip;
		private string _eMailDefaultText = string.Empty;
		private string _eMailDefaultTitle = string.Empty;
		private bool _noEmailSignature;
		private Label label1;
		private Button _pbCancel;
		private Button _pbPrint;
		private Button _pbView;
		private ComboBox _cbReport;
		private DropDownButton _ddbExport;
		private TabPage _tpOptions;
		private GroupBox _gbTaxes;
		private Label label2;
		private CheckBox _cbTaxes;
		private ComboBox _cbJuris;
		private GroupBox _gbCats;
		private SmartField _sfCats;
		private RadioButton _rbSelect;
		private RadioButton _rbAllCats;
		private GroupBox _gbItemOptions;
		private CheckBox _cbDblSpaced;
		private GroupBox _gbCovType;
		private CheckBox _cbOtherStructures;
		private CheckBox _cbUPP;
		private CheckBox _cbDwelling;
		private CheckBox _cbAllCovTypes;
		private CheckBox _cbDefinitions;
		private GroupBox _gbMktCond;
		private CheckBox _cbZero;
		private CheckBox _cbNegative;
		private CheckBox _cbPositive;
		private CheckBox _cbAllMktCond;
		private GroupBox _gbPriceAttr;
		private Panel _pnTaxable;
		private CheckBox _rbExempt;
		private CheckBox _rbTaxable;
		private Panel _pnOP;
		private CheckBox _rbNonOP;
		private CheckBox _rbOP;
		private CheckBox _cbAllPrice;
		private GroupBox _gbActivities;
		private CheckBox _cbReset;
		private CheckBox _cbRemove;
		private CheckBox _cbReplace;
		private CheckBox _cbAllActs;
		private Label _lbNoOptions;
		private TabControl _tcTabs;

		public PLPrintForm()
		{
			this.InitializeComponent();
			base.ReplaceLanguage();
			// In remodeler builds the coverage group is hidden. Its All box stays checked, so
			// GetSettings never sets Coverages there.
			if (BuildType.IsRemodeler(BuildType.Product))
			{
                this._gbCovType.Hide();
			}
		}
	    /// <summary>
	    /// Creates its own state object with ConstructICopy and switches that object to the price
	    /// list's profile, so report lookups use that profile. The object passed in is not used
	    /// further.
	    /// </summary>
	    public void Initialize(Ixrerio.Busi.PL.PriceList pl, bool shownAsDialog, Ixrerio.Interface.ITables.IXm8State xm8State)
		{
		    var state = xm8State.ConstructICopy() as Ixrerio.Interface.ITables.IXm8State;
			base.Initialize(state);
			string empty;
		    state.ChangeProfile(pl.PLDoc.PLInfo.ProfileCode, out empty);
			this._pl = pl;
			this._markedCats = new List<string>();
			this._cbRemove.Text = this.GetActCBString("-");
			this._cbReplace.Text = this.GetActCBString("+");
			string actCBString = this.GetActCBString("R");
			// A single '&' in a WinForms caption marks a mnemonic and is not shown. Doubling it
			// displays it literally, e.g. "A & B (R)" becomes "A && B (R)". Text that already
			// contains "&&" is left as it is.
			if (actCBString.IndexOf('&') >= 0 && actCBString.IndexOf("&&") == -1)
			{
				actCBString = actCBString.Replace("&", "&&");
			}
			this._cbReset.Text = actCBString;
			if (!shownAsDialog)
			{
				base.TopLevel = false;
				base.Visible = true;
			}
			// _templateTbl must be set before PopulateReportComboBox. Binding the combo fires
			// _cbReport_SelectedIndexChanged, which calls _templateTbl.GetReportDoc.
			this._templateTbl = this.Xm8State.CoreTables.ReportTemplate;
			this.PopulateExport();
			if (this.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.SHOULD_MAKE_EWDV2_BOOKS_DEFAULT_FEATURE))
			{
				this._rbOP.Text = RS.EWD2_M_M;
				this._rbNonOP.Text = RS.EWD2_NON_M_M;
			}
			this.PopulateReportComboBox();
			this._sfCats.Enabled = false;
			this.PopulateJurisdiction();
			this._eMailDefaultText = string.Empty;
			this._eMailDefaultTitle = string.Empty;
			this._noEmailSignature = true;
            this._ddbExport.Hide();
		}
        /// <summary>
        /// The inner Initialize has already selected a row while _defaultReportName was still
        /// empty. That row is row 0, so the selection is applied again with the named default.
        /// </summary>
        public void Initialize(Ixrerio.Busi.PL.PriceList pl, bool shownAsDialog, string defaultReportName, Ixrerio.Interface.ITables.IXm8State xm8State)
		{
			this.Initialize(pl, shownAsDialog, xm8State);
			this._defaultReportName = defaultReportName;
			this.SetReportSelection();
			this._sfCats.Enabled = false;
		}
		public bool RunPrintEngine()
		{
            // A filter makes no difference to HasItemsToPrint if no items match it, so the user is
            // told and nothing is generated.
            var settings = GetSettings();
            var plab = new PLAB(this._pl, settings, Xm8State);
            // True only when negative market conditions are the only ones kept. Example: Positive
            // and Zero unchecked and Negative checked gives !false && true && true = true.
            bool act = ((!settings.ExcludeNegativeMktCond && settings.ExcludePositiveMktCond) && settings.ExcludeZeroMktCond);
		    if (!plab.HasItemsToPrint(act))
			{
				MessageBoxOld.InfoNoParent(RS.PL_PRINT_NO_ITEMS);
				return false;
			}
			var answer = new PLAB(this._pl, settings, base.Xm8State);
			return PrintLibUI.GenerateReport(base.Xm8State, this._reportName, answer, this._printFormat, this, null, true, true, null);
		}
	    /// <summary>
	    /// Turns the option controls into engine settings. A group whose All box is checked leaves
	    /// its fields at the Settings defaults, and each Exclude flag is the inverse of its
	    /// checkbox.
	    /// </summary>
	    private Ixrerio.Rpt.PLAB.Settings GetSettings()
		{
			Ixrerio.Rpt.PLAB.Settings settings = new Ixrerio.Rpt.PLAB.Settings();
			if (!this._rbAllCats.Checked)
			{
				// Passes the form's own list instance, not a snapshot of it.
				settings.Categories = this._markedCats;
			}
			// Taxes are also left out when no jurisdiction is selected, for example when the price
			// list has none and the combo is empty.
			settings.ExcludeTaxes = !this._cbTaxes.Checked || this._cbJuris.SelectedItem == null;
			if (!settings.ExcludeTaxes)
			{
				settings.Jurisdiction = this._cbJuris.SelectedItem.ToString();
			}
			settings.NoDefinitions = !this._cbDefinitions.Checked;
			settings.DoubleSpaced = this._cbDblSpaced.Checked;
			if (!this._cbAllActs.Checked)
			{
				// Example: only Replace and Reset checked gives ["+", "R"]. If none is checked,
				// the list is empty.
				List<string> activityCodes = new List<string>(3);
				if (this._cbReplace.Checked)
				{
					activityCodes.Add("+");
				}
				if (this._cbRemove.Checked)
				{
					activityCodes.Add("-");
				}
				if (this._cbReset.Checked)
				{
					activityCodes.Add("R");
				}
				settings.Activities = activityCodes;
			}
			if (!this._cbAllPrice.Checked)
			{
				settings.ExcludeOPItems = !this._rbOP.Checked;
				settings.ExcludeNonOPItems = !this._rbNonOP.Checked;
				settings.ExcludeTaxableItems = !this._rbTaxable.Checked;
				settings.ExcludeExemptItems = !this._rbExempt.Checked;
			}
			if (!this._cbAllCovTypes.Checked)
			{
				List<CovBaseType> coverageTypes = new List<CovBaseType>(3);
				if (this._cbDwelling.Checked)
				{
					coverageTypes.Add(CovBaseType.Structural);
				}
				if (this._cbUPP.Checked)
				{
					coverageTypes.Add(CovBaseType.Contents);
				}
				if (this._cbOtherStructures.Checked)
				{
					coverageTypes.Add(CovBaseType.OtherStructures);
				}
				settings.Coverages = coverageTypes;
			}
			if (!this._cbAllMktCond.Checked)
			{
				settings.ExcludePositiveMktCond = !this._cbPositive.Checked;
				settings.ExcludeNegativeMktCond = !this._cbNegative.Checked;
				settings.ExcludeZeroMktCond = !this._cbZero.Checked;
			}
			return settings;
		}
		/// <summary>
		/// Returns false without printing when Select is chosen but no category is marked. The
		/// template is locked for the whole engine run and unlocked afterwards. If the lock fails,
		/// the user is shown the report name.
		/// </summary>
		private bool Print(PrintFormat format)
		{
			if (this._rbSelect.Checked && this._markedCats.Count < 1)
			{
				MessageBoxOld.WarningNoParent(RS.PL_NO_CAT_SEL);
				return false;
			}
			bool result = false;
			this._reportName = this._selectedReport;
			this._printFormat = format;
			string[] lockedBy;
			if (this._templateTbl.Lock(this._reportName, Core.Interface.ITables.LockTypeEnum.AUTOFILL, null, out lockedBy))
			{
				result = this.RunPrintEngine();
				// Set after each locked run, whatever the engine returned.
				ApplicationData.Collect = true;
				this._templateTbl.Unlock(this._reportName);
			}
			else
			{
				string message = RS.PRINT_UI_LOCKING_ERROR(new object[]
				{
					this._reportName
				});
				MessageBoxOld.Info(this, message);
			}
			return result;
		}
		/// <summary>
		/// Fills the combo in document order and selects the primary jurisdiction. With no primary
		/// it selects index 0, and with several primaries the last one wins. Example: A, B
		/// (primary), C gives SelectedIndex 1. If there are no jurisdictions, nothing is selected.
		/// </summary>
		private void PopulateJurisdiction()
		{
			this._cbJuris.Items.Clear();
			JurisdictionsDoc jurisdictions = this._pl.PLDoc.Jurisdictions;
			JurisdictionDoc jurisdictionDoc;
			if (jurisdictions.GetFirst(out jurisdictionDoc))
			{
				int num = 0;
			    int num2 = 0;
				do
				{
					this._cbJuris.Items.Add(jurisdictionDoc.Name);
					if (jurisdictionDoc.IsPrimary)
					{
						num2 = num;
					}
					checked
					{
						// Checked arithmetic throws OverflowException instead of wrapping if the
						// count ever overflows.
						num++;
					}
				}
				while (jurisdictions.GetNext(ref jurisdictionDoc));
				this._cbJuris.SelectedIndex = num2;
			}
		}
		private void PopulateReportComboBox()
		{
			IReportTemplate reportTemplate = this.Xm8State.CoreTables.ReportTemplate;
		    var profileCode = base.Xm8State.ProfileCode;
			if (string.IsNullOrEmpty(profileCode))
			{
				// An empty profile code is stored as null, not "".
				reportTemplate.Profile = null;
			}
			else
			{
				reportTemplate.Profile = profileCode;
			}
			this._templateTbl.Types = null;
			// Types is cleared first so that the selection items are not narrowed by a type filter
			// left on the table.
			List<ReportTemplateSelectionItem> list = this._templateTbl.GetSelectionItems(this.Xm8State.CompanyType, null, null);
			if (list == null)
			{
				list = new List<ReportTemplateSelectionItem>();
			}
			ReportTemplateDataTable reportTemplateDataTable = new ReportTemplateDataTable();
			reportTemplateDataTable.Load(list);
			string filter = ReportTemplateDataTable.TypeFilterString(TemplateTypeEnum.Pricelist);
			// Only price-list templates are kept, sorted by Description. The combo shows
			// Description and uses Name as its value.
			DataView dataView = new DataView(reportTemplateDataTable, filter, "Description", DataViewRowState.CurrentRows);
			ReportTemplateDataTable.FormatDataViewForCulture(ref dataView);
			this._cbReport.DataSource = dataView;
			this._cbReport.DisplayMember = "Description";
			this._cbReport.ValueMember = "Name";
			this.SetReportSelection();
		}
		private void SetReportSelection()
		{
			if (this._cbReport.Items.Count > 0)
			{
				// A named default is selected by value; if no row has that name, SelectedValue
				// clears the selection, which _cbReport_SelectedIndexChanged skips.
				if (this._defaultReportName.Length > 0)
				{
					this._cbReport.SelectedValue = this._defaultReportName;
					return;
				}
				this._cbReport.SelectedIndex = 0;
				return;
			}
			else
			{
				// With no templates there is nothing to print, so every action button is disabled.
				this._pbView.Enabled = false;
				this._pbPrint.Enabled = false;
				this._ddbExport.Enabled = false;
			}
		}
		/// <summary>
		/// Shows the marked selection in the read-only field: empty for none, the display form of
		/// the code for one, and a shared "multiple" text for two or more.
		/// </summary>
		private void SetCategorySFText()
		{
			this._sfCats.Enabled = true;
			this._sfCats.TextEnabled = false;
			int count = this._markedCats.Count;
			if (count == 0)
			{
				this._sfCats.Text = "";
				return;
			}
			if (count == 1)
			{
				this._sfCats.Text = this.Xm8State.Translator.CatCodeToDisplay(this._markedCats[0]);
				return;
			}
			if (count > 1)
			{
				this._sfCats.Text = RS.PRINT_UI_CD_MULT;
			}
		}
		/// <summary>
		/// Builds a caption of the form "description (code)". For example, description "Replace"
		/// and code "+" give "Replace (+)", which matches the designer's default text.
		/// </summary>
		private string GetActCBString(string actCode)
		{
			string actCodeDisplay = this.Xm8State.Translator.ActCodeToDisplay(actCode);
			string captionText = this.Xm8State.Translator.ActDescToDisplay(actCode, Act.GetActivityDescription(actCode));
			return string.Format("{0} ({1})", captionText, actCodeDisplay);
		}
		/// <summary>
		/// Designer layout. Every "All" box and its sub-options start checked, the sub-options
		/// start disabled, and the jurisdiction combo stays disabled until Include Taxes is
		/// checked.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PLPrintForm));
			this.label1 = new System.Windows.Forms.Label();
			this._cbReport = new System.Windows.Forms.ComboBox();
			this._pbCancel = new System.Windows.Forms.Button();
			this._pbPrint = new System.Windows.Forms.Button();
			this._pbView = new System.Windows.Forms.Button();
			this._ddbExport = new Core.UI.DropDownButton();
			this._tpOptions = new System.Windows.Forms.TabPage();
			this._gbTaxes = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this._cbTaxes = new System.Windows.Forms.CheckBox();
			this._cbJuris = new System.Windows.Forms.ComboBox();
			this._gbCats = new System.Windows.Forms.GroupBox();
			this._sfCats = new Core.UI.Extended.SmartField();
			this._rbSelect = new System.Windows.Forms.RadioButton();
			this._rbAllCats = new System.Windows.Forms.RadioButton();
			this._gbItemOptions = new System.Windows.Forms.GroupBox();
			this._cbDblSpaced = new System.Windows.Forms.CheckBox();
			this._gbCovType = new System.Windows.Forms.GroupBox();
			this._cbOtherStructures = new System.Windows.Forms.CheckBox();
			this._cbUPP = new System.Windows.Forms.CheckBox();
			this._cbDwelling = new System.Windows.Forms.CheckBox();
			this._cbAllCovTypes = new System.Windows.Forms.CheckBox();
			this._cbDefinitions = new System.Windows.Forms.CheckBox();
			this._gbMktCond = new System.Windows.Forms.GroupBox();
			this._cbZero = new System.Windows.Forms.CheckBox();
			this._cbNegative = new System.Windows.Forms.CheckBox();
			this._cbPositive = new System.Windows.Forms.CheckBox();
			this._cbAllMktCond = new System.Windows.Forms.CheckBox();
			this._gbPriceAttr = new System.Windows.Forms.GroupBox();
			this._pnTaxable = new System.Windows.Forms.Panel();
			this._rbExempt = new System.Windows.Forms.CheckBox();
			this._rbTaxable = new System.Windows.Forms.CheckBox();
			this._pnOP = new System.Windows.Forms.Panel();
			this._rbNonOP = new System.Windows.Forms.CheckBox();
			this._rbOP = new System.Windows.Forms.CheckBox();
			this._cbAllPrice = new System.Windows.Forms.CheckBox();
			this._gbActivities = new System.Windows.Forms.GroupBox();
			this._cbReset = new System.Windows.Forms.CheckBox();
			this._cbRemove = new System.Windows.Forms.CheckBox();
			this._cbReplace = new System.Windows.Forms.CheckBox();
			this._cbAllActs = new System.Windows.Forms.CheckBox();
			this._lbNoOptions = new System.Windows.Forms.Label();
			this._tcTabs = new System.Windows.Forms.TabControl();
			this._tpOptions.SuspendLayout();
			this._gbTaxes.SuspendLayout();
			this._gbCats.SuspendLayout();
			this._gbItemOptions.SuspendLayout();
			this._gbCovType.SuspendLayout();
			this._gbMktCond.SuspendLayout();
			this._gbPriceAttr.SuspendLayout();
			this._pnTaxable.SuspendLayout();
			this._pnOP.SuspendLayout();
			this._gbActivities.SuspendLayout();
			this._tcTabs.SuspendLayout();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(12, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Report:";
			this._cbReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbReport.Location = new System.Drawing.Point(56, 8);
			this._cbReport.MaxDropDownItems = 15;
			this._cbReport.Name = "_cbReport";
			this._cbReport.Size = new System.Drawing.Size(356, 21);
			this._cbReport.TabIndex = 1;
			this._cbReport.SelectedIndexChanged += new System.EventHandler(this._cbReport_SelectedIndexChanged);
			this._pbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._pbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._pbCancel.Location = new System.Drawing.Point(394, 475);
			this._pbCancel.Name = "_pbCancel";
			this._pbCancel.Size = new System.Drawing.Size(75, 23);
			this._pbCancel.TabIndex = 5;
			this._pbCancel.Text = "Close";
			this._pbPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._pbPrint.Location = new System.Drawing.Point(314, 475);
			this._pbPrint.Name = "_pbPrint";
			this._pbPrint.Size = new System.Drawing.Size(75, 23);
			this._pbPrint.TabIndex = 4;
			this._pbPrint.Text = "&Print...";
			this._pbPrint.Click += new System.EventHandler(this._pbPrint_Click);
			this._pbView.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._pbView.Location = new System.Drawing.Point(234, 475);
			this._pbView.Name = "_pbView";
			this._pbView.Size = new System.Drawing.Size(75, 23);
			this._pbView.TabIndex = 3;
			this._pbView.Text = "&View";
			this._pbView.Click += new System.EventHandler(this._pbView_Click);
			this._ddbExport.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._ddbExport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ddbExport.Location = new System.Drawing.Point(7, 475);
			this._ddbExport.Name = "_ddbExport";
			this._ddbExport.Size = new System.Drawing.Size(130, 23);
			this._ddbExport.TabIndex = 8;
			this._ddbExport.Text = "Export";
			this._ddbExport.UseVisualStyleBackColor = true;
			this._tpOptions.Controls.Add(this._gbTaxes);
			this._tpOptions.Controls.Add(this._gbCats);
			this._tpOptions.Controls.Add(this._gbItemOptions);
			this._tpOptions.Controls.Add(this._lbNoOptions);
			this._tpOptions.Location = new System.Drawing.Point(4, 22);
			this._tpOptions.Name = "_tpOptions";
			this._tpOptions.Size = new System.Drawing.Size(457, 407);
			this._tpOptions.TabIndex = 0;
			this._tpOptions.Text = "Print Options";
			this._gbTaxes.Controls.Add(this.label2);
			this._gbTaxes.Controls.Add(this._cbTaxes);
			this._gbTaxes.Controls.Add(this._cbJuris);
			this._gbTaxes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbTaxes.Location = new System.Drawing.Point(172, 4);
			this._gbTaxes.Name = "_gbTaxes";
			this._gbTaxes.Size = new System.Drawing.Size(270, 68);
			this._gbTaxes.TabIndex = 1;
			this._gbTaxes.TabStop = false;
			this._gbTaxes.Text = "Sales Taxes";
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(28, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Jurisdiction";
			this._cbTaxes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbTaxes.Location = new System.Drawing.Point(12, 20);
			this._cbTaxes.Name = "_cbTaxes";
			this._cbTaxes.Size = new System.Drawing.Size(164, 16);
			this._cbTaxes.TabIndex = 1;
			this._cbTaxes.Text = "Include Taxes";
			this._cbTaxes.CheckedChanged += new System.EventHandler(this._cbTaxes_CheckedChanged);
			this._cbJuris.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbJuris.Enabled = false;
			this._cbJuris.Location = new System.Drawing.Point(92, 38);
			this._cbJuris.MaxDropDownItems = 13;
			this._cbJuris.Name = "_cbJuris";
			this._cbJuris.Size = new System.Drawing.Size(132, 21);
			this._cbJuris.TabIndex = 0;
			this._gbCats.Controls.Add(this._sfCats);
			this._gbCats.Controls.Add(this._rbSelect);
			this._gbCats.Controls.Add(this._rbAllCats);
			this._gbCats.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbCats.Location = new System.Drawing.Point(8, 4);
			this._gbCats.Name = "_gbCats";
			this._gbCats.Size = new System.Drawing.Size(160, 68);
			this._gbCats.TabIndex = 0;
			this._gbCats.TabStop = false;
			this._gbCats.Text = "Categories to Print";
			this._sfCats.AllowedSpecialChars = new char[0];
			this._sfCats.AvailableFields = new string[0];
			this._sfCats.BackColor = System.Drawing.SystemColors.Window;
			this._sfCats.Enabled = false;
			this._sfCats.LastChangeFromAutoComplete = false;
			this._sfCats.Location = new System.Drawing.Point(88, 36);
			this._sfCats.Name = "_sfCats";
			this._sfCats.ReadOnly = true;
			this._sfCats.Size = new System.Drawing.Size(68, 21);
			this._sfCats.TabIndex = 2;
			this._sfCats.TextEnabled = false;
			this._sfCats.SmartListClick += new Core.UI.Extended.SmartField.SmartListClickEvent(this._sfCats_SmartListClick);
			this._rbSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rbSelect.Location = new System.Drawing.Point(8, 40);
			this._rbSelect.Name = "_rbSelect";
			this._rbSelect.Size = new System.Drawing.Size(80, 16);
			this._rbSelect.TabIndex = 1;
			this._rbSelect.Text = "Select";
			this._rbAllCats.Checked = true;
			this._rbAllCats.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rbAllCats.Location = new System.Drawing.Point(8, 20);
			this._rbAllCats.Name = "_rbAllCats";
			this._rbAllCats.Size = new System.Drawing.Size(56, 16);
			this._rbAllCats.TabIndex = 0;
			this._rbAllCats.TabStop = true;
			this._rbAllCats.Text = "All";
			this._rbAllCats.CheckedChanged += new System.EventHandler(this._rbAllCats_CheckedChanged);
			this._gbItemOptions.Controls.Add(this._cbDblSpaced);
			this._gbItemOptions.Controls.Add(this._gbCovType);
			this._gbItemOptions.Controls.Add(this._cbDefinitions);
			this._gbItemOptions.Controls.Add(this._gbMktCond);
			this._gbItemOptions.Controls.Add(this._gbPriceAttr);
			this._gbItemOptions.Controls.Add(this._gbActivities);
			this._gbItemOptions.Location = new System.Drawing.Point(8, 76);
			this._gbItemOptions.Name = "_gbItemOptions";
			this._gbItemOptions.Size = new System.Drawing.Size(434, 321);
			this._gbItemOptions.TabIndex = 3;
			this._gbItemOptions.TabStop = false;
			this._gbItemOptions.Text = "Item Options";
			this._cbDblSpaced.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbDblSpaced.Location = new System.Drawing.Point(16, 42);
			this._cbDblSpaced.Name = "_cbDblSpaced";
			this._cbDblSpaced.Size = new System.Drawing.Size(202, 16);
			this._cbDblSpaced.TabIndex = 1;
			this._cbDblSpaced.Text = "Blank Line Between Items";
			this._gbCovType.Controls.Add(this._cbOtherStructures);
			this._gbCovType.Controls.Add(this._cbUPP);
			this._gbCovType.Controls.Add(this._cbDwelling);
			this._gbCovType.Controls.Add(this._cbAllCovTypes);
			this._gbCovType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbCovType.Location = new System.Drawing.Point(219, 61);
			this._gbCovType.Name = "_gbCovType";
			this._gbCovType.Size = new System.Drawing.Size(201, 101);
			this._gbCovType.TabIndex = 3;
			this._gbCovType.TabStop = false;
			this._gbCovType.Text = "Coverage Type";
			this._cbOtherStructures.Checked = true;
			this._cbOtherStructures.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbOtherStructures.Enabled = false;
			this._cbOtherStructures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbOtherStructures.Location = new System.Drawing.Point(28, 77);
			this._cbOtherStructures.Name = "_cbOtherStructures";
			this._cbOtherStructures.Size = new System.Drawing.Size(150, 16);
			this._cbOtherStructures.TabIndex = 3;
			this._cbOtherStructures.Text = "Other Structures";
			this._cbUPP.Checked = true;
			this._cbUPP.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbUPP.Enabled = false;
			this._cbUPP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbUPP.Location = new System.Drawing.Point(28, 59);
			this._cbUPP.Name = "_cbUPP";
			this._cbUPP.Size = new System.Drawing.Size(129, 16);
			this._cbUPP.TabIndex = 2;
			this._cbUPP.Text = "UPP (Contents)";
			this._cbDwelling.Checked = true;
			this._cbDwelling.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbDwelling.Enabled = false;
			this._cbDwelling.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbDwelling.Location = new System.Drawing.Point(28, 40);
			this._cbDwelling.Name = "_cbDwelling";
			this._cbDwelling.Size = new System.Drawing.Size(84, 16);
			this._cbDwelling.TabIndex = 1;
			this._cbDwelling.Text = "Dwelling";
			this._cbAllCovTypes.Checked = true;
			this._cbAllCovTypes.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbAllCovTypes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbAllCovTypes.Location = new System.Drawing.Point(12, 20);
			this._cbAllCovTypes.Name = "_cbAllCovTypes";
			this._cbAllCovTypes.Size = new System.Drawing.Size(183, 16);
			this._cbAllCovTypes.TabIndex = 0;
			this._cbAllCovTypes.Text = "All Coverage Types";
			this._cbAllCovTypes.CheckedChanged += new System.EventHandler(this._cbAllCovTypes_CheckedChanged);
			this._cbDefinitions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbDefinitions.Location = new System.Drawing.Point(16, 20);
			this._cbDefinitions.Name = "_cbDefinitions";
			this._cbDefinitions.Size = new System.Drawing.Size(172, 16);
			this._cbDefinitions.TabIndex = 0;
			this._cbDefinitions.Text = "Include Definitions";
			this._gbMktCond.Controls.Add(this._cbZero);
			this._gbMktCond.Controls.Add(this._cbNegative);
			this._gbMktCond.Controls.Add(this._cbPositive);
			this._gbMktCond.Controls.Add(this._cbAllMktCond);
			this._gbMktCond.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbMktCond.Location = new System.Drawing.Point(219, 177);
			this._gbMktCond.Name = "_gbMktCond";
			this._gbMktCond.Size = new System.Drawing.Size(201, 101);
			this._gbMktCond.TabIndex = 5;
			this._gbMktCond.TabStop = false;
			this._gbMktCond.Text = "Market Conditions";
			this._cbZero.Checked = true;
			this._cbZero.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbZero.Enabled = false;
			this._cbZero.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbZero.Location = new System.Drawing.Point(27, 77);
			this._cbZero.Name = "_cbZero";
			this._cbZero.Size = new System.Drawing.Size(164, 16);
			this._cbZero.TabIndex = 3;
			this._cbZero.Text = "Zero";
			this._cbNegative.Checked = true;
			this._cbNegative.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbNegative.Enabled = false;
			this._cbNegative.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbNegative.Location = new System.Drawing.Point(27, 59);
			this._cbNegative.Name = "_cbNegative";
			this._cbNegative.Size = new System.Drawing.Size(164, 16);
			this._cbNegative.TabIndex = 2;
			this._cbNegative.Text = "Negative";
			this._cbPositive.Checked = true;
			this._cbPositive.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbPositive.Enabled = false;
			this._cbPositive.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPositive.Location = new System.Drawing.Point(27, 41);
			this._cbPositive.Name = "_cbPositive";
			this._cbPositive.Size = new System.Drawing.Size(164, 16);
			this._cbPositive.TabIndex = 1;
			this._cbPositive.Text = "Positive";
			this._cbAllMktCond.Checked = true;
			this._cbAllMktCond.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbAllMktCond.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbAllMktCond.Location = new System.Drawing.Point(12, 20);
			this._cbAllMktCond.Name = "_cbAllMktCond";
			this._cbAllMktCond.Size = new System.Drawing.Size(183, 16);
			this._cbAllMktCond.TabIndex = 0;
			this._cbAllMktCond.Text = "All Market Conditions";
			this._cbAllMktCond.CheckedChanged += new System.EventHandler(this._cbAllMktCond_CheckedChanged);
			this._gbPriceAttr.Controls.Add(this._pnTaxable);
			this._gbPriceAttr.Controls.Add(this._pnOP);
			this._gbPriceAttr.Controls.Add(this._cbAllPrice);
			this._gbPriceAttr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbPriceAttr.Location = new System.Drawing.Point(8, 177);
			this._gbPriceAttr.Name = "_gbPriceAttr";
			this._gbPriceAttr.Size = new System.Drawing.Size(201, 136);
			this._gbPriceAttr.TabIndex = 4;
			this._gbPriceAttr.TabStop = false;
			this._gbPriceAttr.Text = "Price Attributes";
			this._pnTaxable.Controls.Add(this._rbExempt);
			this._pnTaxable.Controls.Add(this._rbTaxable);
			this._pnTaxable.Enabled = false;
			this._pnTaxable.Location = new System.Drawing.Point(18, 85);
			this._pnTaxable.Name = "_pnTaxable";
			this._pnTaxable.Size = new System.Drawing.Size(177, 43);
			this._pnTaxable.TabIndex = 2;
			this._rbExempt.Checked = true;
			this._rbExempt.CheckState = System.Windows.Forms.CheckState.Checked;
			this._rbExempt.Location = new System.Drawing.Point(8, 23);
			this._rbExempt.Name = "_rbExempt";
			this._rbExempt.Size = new System.Drawing.Size(166, 16);
			this._rbExempt.TabIndex = 6;
			this._rbExempt.Text = "Exempt";
			this._rbExempt.UseVisualStyleBackColor = true;
			this._rbTaxable.Checked = true;
			this._rbTaxable.CheckState = System.Windows.Forms.CheckState.Checked;
			this._rbTaxable.Location = new System.Drawing.Point(8, 4);
			this._rbTaxable.Name = "_rbTaxable";
			this._rbTaxable.Size = new System.Drawing.Size(166, 16);
			this._rbTaxable.TabIndex = 6;
			this._rbTaxable.Text = "Taxable";
			this._rbTaxable.UseVisualStyleBackColor = true;
			this._pnOP.Controls.Add(this._rbNonOP);
			this._pnOP.Controls.Add(this._rbOP);
			this._pnOP.Enabled = false;
			this._pnOP.Location = new System.Drawing.Point(18, 37);
			this._pnOP.Name = "_pnOP";
			this._pnOP.Size = new System.Drawing.Size(177, 42);
			this._pnOP.TabIndex = 1;
			this._rbNonOP.Checked = true;
			this._rbNonOP.CheckState = System.Windows.Forms.CheckState.Checked;
			this._rbNonOP.Location = new System.Drawing.Point(8, 23);
			this._rbNonOP.Name = "_rbNonOP";
			this._rbNonOP.Size = new System.Drawing.Size(166, 16);
			this._rbNonOP.TabIndex = 6;
			this._rbNonOP.Text = "Non-O&&P";
			this._rbNonOP.UseVisualStyleBackColor = true;
			this._rbOP.Checked = true;
			this._rbOP.CheckState = System.Windows.Forms.CheckState.Checked;
			this._rbOP.Location = new System.Drawing.Point(8, 4);
			this._rbOP.Name = "_rbOP";
			this._rbOP.Size = new System.Drawing.Size(166, 16);
			this._rbOP.TabIndex = 6;
			this._rbOP.Text = "O&&P";
			this._rbOP.UseVisualStyleBackColor = true;
			this._cbAllPrice.Checked = true;
			this._cbAllPrice.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbAllPrice.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbAllPrice.Location = new System.Drawing.Point(12, 20);
			this._cbAllPrice.Name = "_cbAllPrice";
			this._cbAllPrice.Size = new System.Drawing.Size(176, 16);
			this._cbAllPrice.TabIndex = 0;
			this._cbAllPrice.Text = "All Price Attributes";
			this._cbAllPrice.CheckedChanged += new System.EventHandler(this._cbAllPrice_CheckedChanged);
			this._gbActivities.Controls.Add(this._cbReset);
			this._gbActivities.Controls.Add(this._cbRemove);
			this._gbActivities.Controls.Add(this._cbReplace);
			this._gbActivities.Controls.Add(this._cbAllActs);
			this._gbActivities.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbActivities.Location = new System.Drawing.Point(8, 61);
			this._gbActivities.Name = "_gbActivities";
			this._gbActivities.Size = new System.Drawing.Size(201, 101);
			this._gbActivities.TabIndex = 2;
			this._gbActivities.TabStop = false;
			this._gbActivities.Text = "Activities";
			this._cbReset.Checked = true;
			this._cbReset.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbReset.Enabled = false;
			this._cbReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbReset.Location = new System.Drawing.Point(28, 77);
			this._cbReset.Name = "_cbReset";
			this._cbReset.Size = new System.Drawing.Size(171, 16);
			this._cbReset.TabIndex = 3;
			this._cbReset.Text = "Reset (R)";
			this._cbRemove.Checked = true;
			this._cbRemove.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbRemove.Enabled = false;
			this._cbRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbRemove.Location = new System.Drawing.Point(28, 58);
			this._cbRemove.Name = "_cbRemove";
			this._cbRemove.Size = new System.Drawing.Size(162, 16);
			this._cbRemove.TabIndex = 2;
			this._cbRemove.Text = "Remove (-)";
			this._cbReplace.Checked = true;
			this._cbReplace.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbReplace.Enabled = false;
			this._cbReplace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbReplace.Location = new System.Drawing.Point(28, 39);
			this._cbReplace.Name = "_cbReplace";
			this._cbReplace.Size = new System.Drawing.Size(162, 16);
			this._cbReplace.TabIndex = 1;
			this._cbReplace.Text = "Replace (+)";
			this._cbAllActs.Checked = true;
			this._cbAllActs.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbAllActs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbAllActs.Location = new System.Drawing.Point(12, 20);
			this._cbAllActs.Name = "_cbAllActs";
			this._cbAllActs.Size = new System.Drawing.Size(176, 16);
			this._cbAllActs.TabIndex = 0;
			this._cbAllActs.Text = "All Activities";
			this._cbAllActs.CheckedChanged += new System.EventHandler(this._cbAllActs_CheckedChanged);
			this._lbNoOptions.AutoSize = true;
			this._lbNoOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbNoOptions.Location = new System.Drawing.Point(141, 64);
			this._lbNoOptions.Name = "_lbNoOptions";
			this._lbNoOptions.Size = new System.Drawing.Size(188, 13);
			this._lbNoOptions.TabIndex = 2;
			this._lbNoOptions.Text = "No options are available for this report.";
			this._lbNoOptions.Visible = false;
			this._tcTabs.Controls.Add(this._tpOptions);
			this._tcTabs.Location = new System.Drawing.Point(7, 36);
			this._tcTabs.Name = "_tcTabs";
			this._tcTabs.SelectedIndex = 0;
			this._tcTabs.Size = new System.Drawing.Size(465, 433);
			this._tcTabs.TabIndex = 2;
			this._tcTabs.SelectedIndexChanged += new System.EventHandler(this._tcTabs_SelectedIndexChanged);
			base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			base.CancelButton = this._pbCancel;
			base.ClientSize = new System.Drawing.Size(484, 510);
			base.Controls.Add(this._ddbExport);
			base.Controls.Add(this._tcTabs);
			base.Controls.Add(this._pbCancel);
			base.Controls.Add(this._pbPrint);
			base.Controls.Add(this._pbView);
			base.Controls.Add(this._cbReport);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "PLPrintForm";
			this.Text = "Price List Reports";
			this._tpOptions.ResumeLayout(false);
			this._tpOptions.PerformLayout();
			this._gbTaxes.ResumeLayout(false);
			this._gbTaxes.PerformLayout();
			this._gbCats.ResumeLayout(false);
			this._gbItemOptions.ResumeLayout(false);
			this._gbCovType.ResumeLayout(false);
			this._gbMktCond.ResumeLayout(false);
			this._gbPriceAttr.ResumeLayout(false);
			this._pnTaxable.ResumeLayout(false);
			this._pnOP.ResumeLayout(false);
			this._gbActivities.ResumeLayout(false);
			this._tcTabs.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		/// <summary>
		/// Does nothing if the same Name is selected again, so the ReportDoc is loaded once per
		/// change. Templates without a price-list filter hide all option groups and show the "no
		/// options" label instead.
		/// </summary>
		private void _cbReport_SelectedIndexChanged(object sender, EventArgs e)
		{
		    var comboBox = sender as ComboBox;
			if (comboBox != null && comboBox.SelectedItem != null)
			{
                var rowView = (DataRowView)comboBox.SelectedItem;
			    var val = rowView.Row["Name"].ToString();
				if (this._selectedReport != val)
				{
					this._selectedReport = val;
					this._rptDoc = this._templateTbl.GetReportDoc(this._selectedReport);
					bool includePriceListFilter = this._rptDoc.IncludePriceListFilter;
					this._lbNoOptions.Visible = !includePriceListFilter;
					this._gbCats.Enabled = includePriceListFilter;
					this._gbCats.Visible = includePriceListFilter;
					this._gbTaxes.Enabled = includePriceListFilter;
					this._gbTaxes.Visible = includePriceListFilter;
					this._gbItemOptions.Enabled = includePriceListFilter;
					this._gbItemOptions.Visible = includePriceListFilter;
				}
			}
		}
		/// <summary>
		/// The buttons are disabled during the synchronous print so that a second click cannot
		/// start another run.
		/// </summary>
		private void _pbView_Click(object sender, EventArgs e)
		{
			this._pbView.Enabled = false;
			this._ddbExport.Enabled = false;
			this.Print(PrintFormat.Preview);
			this._pbView.Enabled = true;
			this._ddbExport.Enabled = true;
			this._pbView.Focus();
		}
		private void _pbPrint_Click(object sender, EventArgs e)
		{
			this._pbPrint.Enabled = false;
			this._pbView.Enabled = false;
			this._ddbExport.Enabled = false;
			this.Print(PrintFormat.Print);
			// The usage count goes up after every Print click, whether or not Print returned true.
			UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.PLPrint);
			this._pbPrint.Enabled = true;
			this._pbView.Enabled = true;
			this._ddbExport.Enabled = true;
			this._pbPrint.Focus();
		}
		private void _rbAllCats_CheckedChanged(object sender, EventArgs e)
		{
			// This handler runs both when All is checked and when it is unchecked. Choosing All
			// throws away the marked categories; choosing Select enables the field and shows the
			// current marks.
			if (((RadioButton)sender).Checked)
			{
				this._sfCats.Text = "";
				this._sfCats.Enabled = false;
				this._markedCats.Clear();
				return;
			}
			this.SetCategorySFText();
		}
		private void _sfCats_SmartListClick(object sender)
		{
			if (this._cats == null)
			{
				this._cats = new List<string[]>();
				CategoriesDoc categories = this._pl.PLDoc.Categories;
				CategoryDoc categoryDoc;
				if (categories.GetFirst(out categoryDoc))
				{
					do
					{
						string[] codeAndDesc = new string[2];
						codeAndDesc[0] = categoryDoc.Code;
						codeAndDesc[1] = categoryDoc.Desc;
						this._cats.Add(codeAndDesc);
					}
					while (categories.GetNext(ref categoryDoc));
				}
			}
			CatSLView catSLView = new CatSLView();
			// The current marks go into the model so that the dialog opens with them preselected.
			// The closed event then replaces them.
			CatSLModel model = new CatSLModel(this._cats, this._markedCats, this.Xm8State);
			CatSLPresenter catSLPresenter = new CatSLPresenter(model);
			catSLPresenter.WindowClosedEvent += new Presenter<CatSLModel>.ClosedAction(this.PresenterOnWindowClosedEvent);
			catSLView.Initialize(catSLPresenter);
			catSLView.ShowDialog();
		}
		private void PresenterOnWindowClosedEvent(CatSLModel model)
		{
			// The list is rebuilt from the dialog's result. Selected rows that are not
			// CatSLModelRow are skipped.
			this._markedCats.Clear();
			foreach (SmartListRow smartListRow in model.GetSelectedRows())
			{
				CatSLModelRow catSLModelRow = smartListRow as CatSLModelRow;
				if (catSLModelRow != null)
				{
					this._markedCats.Add(catSLModelRow.Code);
				}
			}
			this.SetCategorySFText();
		}
		private void _cbTaxes_CheckedChanged(object sender, EventArgs e)
		{
			this._cbJuris.Enabled = this._cbTaxes.Checked;
		}
		private void _cbAllActs_CheckedChanged(object sender, EventArgs e)
		{
			// Checking All forces all three activities on and locks them. Unchecking only unlocks
			// them and leaves every box checked until the user changes it.
			if (this._cbAllActs.Checked)
			{
				this._cbReplace.Checked = (this._cbRemove.Checked = (this._cbReset.Checked = true));
				this._cbReplace.Enabled = (this._cbRemove.Enabled = (this._cbReset.Enabled = false));
				return;
			}
			this._cbReplace.Enabled = (this._cbRemove.Enabled = (this._cbReset.Enabled = true));
		}
		private void _cbAllPrice_CheckedChanged(object sender, EventArgs e)
		{
			if (this._cbAllPrice.Checked)
			{
				// The panels are disabled instead of the single boxes; disabling a panel also
				// disables the checkboxes inside it.
				this._pnOP.Enabled = (this._pnTaxable.Enabled = false);
				this._rbOP.Checked = true;
				this._rbNonOP.Checked = true;
				this._rbTaxable.Checked = true;
				this._rbExempt.Checked = true;
				return;
			}
			this._pnOP.Enabled = (this._pnTaxable.Enabled = true);
		}
		private void _cbAllCovTypes_CheckedChanged(object sender, EventArgs e)
		{
			if (this._cbAllCovTypes.Checked)
			{
				this._cbDwelling.Checked = (this._cbUPP.Checked = (this._cbOtherStructures.Checked = true));
				this._cbDwelling.Enabled = (this._cbUPP.Enabled = (this._cbOtherStructures.Enabled = false));
				return;
			}
			this._cbDwelling.Enabled = (this._cbUPP.Enabled = (this._cbOtherStructures.Enabled = true));
		}
		private void _cbAllMktCond_CheckedChanged(object sender, EventArgs e)
		{
			if (this._cbAllMktCond.Checked)
			{
				this._cbPositive.Checked = (this._cbNegative.Checked = (this._cbZero.Checked = true));
				this._cbPositive.Enabled = (this._cbNegative.Enabled = (this._cbZero.Enabled = false));
				return;
			}
			this._cbPositive.Enabled = (this._cbNegative.Enabled = (this._cbZero.Enabled = true));
		}
		private void Attach()
		{
			// The temp file name comes from the price list name, e.g. name "Spring" gives
			// "Spring.pdf" in Paths.TempPath. This path is then passed to AttachReportToEmail.
			this._printFileName = Path.Combine(Paths.TempPath, this._pl.PLDoc.PLInfo.Name + ".pdf");
			if (this.Print(PrintFormat.PDF))
			{
				// An empty default title falls back to "resource text: price list name".
				string emailSubject = (this._eMailDefaultTitle.Length == 0) ? string.Format("{0}: {1}", RS.JALTEREL, this._pl.PLDoc.PLInfo.Name) : this._eMailDefaultTitle;
				MailParams mailParams = new MailParams
				{
					Subject = emailSubject,
					WinHandle = base.Handle,
					EmailText = this._eMailDefaultText,
					UseOutlook = !this._noEmailSignature
				};
				if (!Ixrerio.Rpt.DataParse.PrintLib.AttachReportToEmail(this._printFileName, mailParams))
				{
					MessageBoxOld.Info(this, RS.EMAIL_FAILED_CHECK_HOST);
				}
			}
		}
		private void Export()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			// Export reuses the PDF format; only the target path differs from the e-mail
			// attachment flow.
			PrintLibUI.GetExportFileAttr(this._selectedReport, PrintFormat.PDF, ref saveFileDialog);
			if (WrappedFileDialog.ShowModal(this, saveFileDialog) == DialogResult.OK)
			{
				this._printFileName = saveFileDialog.FileName;
				this.Print(PrintFormat.PDF);
			}
		}
		/// <summary>
		/// View and Print are enabled only while the options tab is showing and at least one
		/// template exists.
		/// </summary>
		private void _tcTabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool enabled = false;
			if (this._tcTabs.SelectedTab == this._tpOptions)
			{
				enabled = (this._cbReport.Items.Count > 0);
			}
			this._pbView.Enabled = enabled;
			this._pbPrint.Enabled = enabled;
		}
		private void PopulateExport()
		{
			this._exportMenuStrip = new ContextMenuStrip();
			// MergeIndex is the item count before adding, so the PDF item gets 0 and the e-mail
			// item, when present, gets 1.
			var toolStripMenuItem = new ToolStripMenuItem
			{
				MergeIndex = this._exportMenuStrip.Items.Count,
				Text = RS.EXPORT_PDF
			};
			toolStripMenuItem.Click += this.pdfMenuItem_Click;
			this._exportMenuStrip.Items.Add(toolStripMenuItem);
			// E-mail export is offered when no profile is active, or when the profiles-in-print
			// feature is available.
			if (string.IsNullOrEmpty(base.Xm8State.ProfileCode) || this.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.USE_PROFILES_IN_PRINT))
			{
				var toolStripMenuItem2 = new ToolStripMenuItem
				{
					MergeIndex = this._exportMenuStrip.Items.Count,
					Text = RS.EMAIL_PDF
				};
				toolStripMenuItem2.Click += this.emailMenuItem_Click;
				this._exportMenuStrip.Items.Add(toolStripMenuItem2);
			}
			this._ddbExport.ContextMenuStrip = this._exportMenuStrip;
		}
		private void emailMenuItem_Click(object sender, EventArgs e)
		{
			this.Attach();
		}
		private void pdfMenuItem_Click(object sender, EventArgs e)
		{
			this.Export();
		}
	}
}
