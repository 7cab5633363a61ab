/*
 * Shows and edits a report's settings: its type, name, descriptions, margins, paper orientation,
 * permanence and the options that belong to its type. The caller builds the form and then must
 * call Initialize before showing it. Initialize fills the report type combo with the types from
 * TemplateInfo that pass ShouldTemplateTypeBeAvailable, then PopulateForm copies the values held
 * in FrmReportEditor's static properties into the controls. Choosing a type sets _reportType, and
 * ConfigureOptions then shows the project, price list or subdocument options panel, or none of
 * them. OK checks the name, marks the owning FrmMain unsaved if any value differs, and writes
 * every value back to FrmReportEditor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;

using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Reporting
{
	/// <summary>
	/// Summary description for FrmSettings.
	/// </summary>
	internal class FrmSettings : Xm8Form
	{
		/// <summary>
		/// When true the name box starts empty, and the name is checked as a new one on OK; set by
		/// Initialize.
		/// </summary>
		bool					_newName = false;
		/// <summary>
		/// Taken from the core tables in Initialize. OK only tests whether it is null to choose
		/// which ValidateName to call.
		/// </summary>
		IReportTemplate			_templateTbl = null;
		/// <summary>
		/// The type chosen in the combo. It stays Unknown until the combo raises
		/// SelectedIndexChanged, drives ConfigureOptions, and is written to
		/// FrmReportEditor.ReportType on OK.
		/// </summary>
		TemplateTypeEnum		_reportType = TemplateTypeEnum.Unknown;
		private TextBox _txtReportName;
		private Label _lblReportName;
		private Label _lblReportDesc;
		private TextBox _txtReportDesc;
		private GroupBox _grpMargins;
		private Label _lblTopMargin;
		private Label _lblBottomMargin;
		private Label _lblRightMargin;
		private Label _lblLeftMargin;
		private RadioButton _rbPortrait;
		private RadioButton _rbLandscape;
		private Button _btnOk;
		private Button _btnCancel;
		private Core.UI.TextOnlyRTB _rtbDetDesc;
		private CheckBox _cbPermanent;
		private ComboBox _cmbRptType;
		private Label lblReportType;
		private Button _btnWatermark;
		/// <summary>
		/// Null means no watermark. It is replaced by a copy of the result each time the watermark
		/// dialog returns OK.
		/// </summary>
		private WatermarkToken			_wmToken = null;
		/// <summary>
		/// Get the name to save the report as.
		/// </summary>
		public string ReportName
		{
			// The box forces upper case and _txtReportName_TextChanged trims it, so this returns a
			// trimmed, upper-case name of at most 30 characters.
			get {return _txtReportName.Text;}
		}
		/// <summary>
		/// Gets or sets the watermark to apply.
		/// </summary>
		public WatermarkToken WaterMark
		{
			// A caller can set this before showing the form so that the watermark dialog opens
			// with that watermark.
			get {return _wmToken;}
			set {_wmToken = value;}
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FrmSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ReplaceLanguage();
		}
		/// <summary>
		/// True when the dialog is opened for Save As. It turns on the type limits in
		/// ShouldTemplateTypeBeAvailable, clears Permanent, and keeps the fields of a permanent
		/// report editable.
		/// </summary>
		bool _isSaveAs = false;
		/// <summary>
		/// Same as the four-argument overload with isSaveAs false.
		/// </summary>
		internal void Initialize(DefinitionTypeEnum docType, bool newName, IXm8State xm8State)
		{
			Initialize(docType, newName, false, xm8State);
		}

		/// <summary>
		/// Must run before the form is shown. The combo has to hold its items before PopulateForm
		/// selects one, which is why PopulateForm is called last.
		/// </summary>
		internal void Initialize(DefinitionTypeEnum docType, bool newName, bool isSaveAs, IXm8State xm8State)
		{
			base.Initialize(xm8State);
			_newName = newName;
			_isSaveAs = isSaveAs;
			_templateTbl = xm8State.CoreTables.ReportTemplate;
			// Project-type templates are asked for only when a Project report is being saved under
			// a new name.
			bool includePrjTypeReports = isSaveAs && docType == DefinitionTypeEnum.Report
					&& FrmReportEditor.ReportType == TemplateTypeEnum.Project;
			TemplateTypeEnum[] validReportTypes = TemplateInfo.LoadTemplateSelection(docType, true, FrmMain.CanModifyPermanentTemplates, includePrjTypeReports, xm8State);
			// With a null result the combo stays empty and PopulateForm selects nothing, so
			// _reportType stays Unknown.
			if(validReportTypes != null)
			{
				EnumDbUIList<TemplateTypeEnum> templateTypes = (new TemplateType()).TemplateTypeList;
				// Items are added in the order of validReportTypes, and only those that pass the
				// filter.
				foreach(TemplateTypeEnum creport in validReportTypes)
				{
					// Issue 37122 - added call to ShouldTemplateTypeBeAvailable to limit report types based on selected type
					// in Save/Save As. There is probably a better way to do this with only one loop for adding the items to the
					// combo box, but this works with minimal changes.
					if(ShouldTemplateTypeBeAvailable(creport))
						CoreForm.AddEnumValueToCombo(_cmbRptType, templateTypes, creport);
				}

				// Makes the combo display the Value of each item that AddEnumValueToCombo added.
				_cmbRptType.DisplayMember = "Value";
			}
			PopulateForm();
		} // Initialize(...)

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer's component container. The base form is
			// disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._txtReportName = new System.Windows.Forms.TextBox();
			this._lblReportName = new System.Windows.Forms.Label();
			this._lblReportDesc = new System.Windows.Forms.Label();
			this._txtReportDesc = new System.Windows.Forms.TextBox();
			this._grpMargins = new System.Windows.Forms.GroupBox();
			this._lblRightMargin = new System.Windows.Forms.Label();
			this._lblLeftMargin = new System.Windows.Forms.Label();
			this._lblBottomMargin = new System.Windows.Forms.Label();
			this._lblTopMargin = new System.Windows.Forms.Label();
			this._rbPortrait = new System.Windows.Forms.RadioButton();
			this._rbLandscape = new System.Windows.Forms.RadioButton();
			this._btnOk = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._rtbDetDesc = new Core.UI.TextOnlyRTB(this.components);
			this._cbPermanent = new System.Windows.Forms.CheckBox();
			this._cmbRptType = new System.Windows.Forms.ComboBox();
			this.lblReportType = new System.Windows.Forms.Label();
			this._btnWatermark = new System.Windows.Forms.Button();
			this._grpOrient = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this._sbRightMargin = new Core.UI.SpinnerBase();
			this._sbLeftMargin = new Core.UI.SpinnerBase();
			this._sbBottomMargin = new Core.UI.SpinnerBase();
			this._sbTopMargin = new Core.UI.SpinnerBase();
			this._lblTransDesc = new System.Windows.Forms.Label();
			this._txtTransDesc = new System.Windows.Forms.TextBox();
			this._pnlTop = new System.Windows.Forms.Panel();
			this._pnlBottom = new System.Windows.Forms.Panel();
			this._pnlProjOptions = new System.Windows.Forms.Panel();
			this._gbProjOptions = new System.Windows.Forms.GroupBox();
			this._cbExcludeAddlOpts = new System.Windows.Forms.CheckBox();
			this._cbExcludeCovFilter = new System.Windows.Forms.CheckBox();
			this._cbExcludeCatFilter = new System.Windows.Forms.CheckBox();
			this._cbIncludeActFilter = new System.Windows.Forms.CheckBox();
			this._cbIncludeSplitRR = new System.Windows.Forms.CheckBox();
			this._cbIncludeOrientation = new System.Windows.Forms.CheckBox();
			this._cbIncludeImages = new System.Windows.Forms.CheckBox();
			this._cbIncludbrimeRel = new System.Windows.Forms.CheckBox();
			this._pnlPrcLstOpts = new System.Windows.Forms.Panel();
			this._gbPrcLstOpts = new System.Windows.Forms.GroupBox();
			this._cbIncludeFiltering = new System.Windows.Forms.CheckBox();
			this._pnlSubdocOptions = new System.Windows.Forms.Panel();
			this._gbSubdocOpts = new System.Windows.Forms.GroupBox();
			this._cbExcludeFromParentList = new System.Windows.Forms.CheckBox();
			this._grpMargins.SuspendLayout();
			this._grpOrient.SuspendLayout();
			this._pnlTop.SuspendLayout();
			this._pnlBottom.SuspendLayout();
			this._pnlProjOptions.SuspendLayout();
			this._gbProjOptions.SuspendLayout();
			this._pnlPrcLstOpts.SuspendLayout();
			this._gbPrcLstOpts.SuspendLayout();
			this._pnlSubdocOptions.SuspendLayout();
			this._gbSubdocOpts.SuspendLayout();
			this.SuspendLayout();
			// 
			// _txtReportName
			// 
			this._txtReportName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._txtReportName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._txtReportName.Location = new System.Drawing.Point(138, 34);
			this._txtReportName.MaxLength = 30;
			this._txtReportName.Name = "_txtReportName";
			this._txtReportName.Size = new System.Drawing.Size(222, 20);
			this._txtReportName.TabIndex = 3;
			this._txtReportName.TextChanged += new System.EventHandler(this._txtReportName_TextChanged);
			// 
			// _lblReportName
			// 
			this._lblReportName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblReportName.Location = new System.Drawing.Point(16, 36);
			this._lblReportName.Name = "_lblReportName";
			this._lblReportName.Size = new System.Drawing.Size(118, 16);
			this._lblReportName.TabIndex = 2;
			this._lblReportName.Text = "Report &Name:";
			// 
			// _lblReportDesc
			// 
			this._lblReportDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblReportDesc.Location = new System.Drawing.Point(16, 62);
			this._lblReportDesc.Name = "_lblReportDesc";
			this._lblReportDesc.Size = new System.Drawing.Size(118, 16);
			this._lblReportDesc.TabIndex = 4;
			this._lblReportDesc.Text = "Report &Desc:";
			// 
			// _txtReportDesc
			// 
            this._txtReportDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtReportDesc.Location = new System.Drawing.Point(138, 60);
			this._txtReportDesc.MaxLength = 80;
			this._txtReportDesc.Name = "_txtReportDesc";
			this._txtReportDesc.Size = new System.Drawing.Size(222, 20);
			this._txtReportDesc.TabIndex = 5;
			// 
			// _grpMargins
			// 
			this._grpMargins.Controls.Add(this._sbTopMargin);
			this._grpMargins.Controls.Add(this._sbBottomMargin);
			this._grpMargins.Controls.Add(this._sbLeftMargin);
			this._grpMargins.Controls.Add(this._lblRightMargin);
			this._grpMargins.Controls.Add(this._lblLeftMargin);
			this._grpMargins.Controls.Add(this._lblBottomMargin);
			this._grpMargins.Controls.Add(this._lblTopMargin);
			this._grpMargins.Controls.Add(this._sbRightMargin);
			this._grpMargins.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._grpMargins.Location = new System.Drawing.Point(16, 112);
			this._grpMargins.Name = "_grpMargins";
			this._grpMargins.Size = new System.Drawing.Size(224, 72);
			this._grpMargins.TabIndex = 8;
			this._grpMargins.TabStop = false;
			this._grpMargins.Text = "Margins";
			// 
			// _sbTopMargin
			// 
			this._sbTopMargin.DecimalPlaces = 2;
			this._sbTopMargin.Decrement = 0.05;
			this._sbTopMargin.Increment = 0.1;
			this._sbTopMargin.Location = new System.Drawing.Point(56, 19);
			this._sbTopMargin.Maximum = 3;
			this._sbTopMargin.Minimum = 0;
			this._sbTopMargin.Name = "_sbTopMargin";
			this._sbTopMargin.OutOfBoundsErrorMessageOnLeave = true;
			this._sbTopMargin.Size = new System.Drawing.Size(48, 20);
			this._sbTopMargin.TabIndex = 1;
			this._sbTopMargin.Value = 0.25;
			// 
			// _sbBottomMargin
			// 
			this._sbBottomMargin.DecimalPlaces = 2;
			this._sbBottomMargin.Decrement = 0.05;
			this._sbBottomMargin.Increment = 0.1;
			this._sbBottomMargin.Location = new System.Drawing.Point(56, 45);
			this._sbBottomMargin.Maximum = 3;
			this._sbBottomMargin.Minimum = 0;
			this._sbBottomMargin.Name = "_sbBottomMargin";
			this._sbBottomMargin.OutOfBoundsErrorMessageOnLeave = true;
			this._sbBottomMargin.Size = new System.Drawing.Size(48, 20);
			this._sbBottomMargin.TabIndex = 3;
			this._sbBottomMargin.Value = 0.25;
			// 
			// _sbLeftMargin
			// 
			this._sbLeftMargin.DecimalPlaces = 2;
			this._sbLeftMargin.Decrement = 0.05;
			this._sbLeftMargin.Increment = 0.1;
			this._sbLeftMargin.Location = new System.Drawing.Point(164, 19);
			this._sbLeftMargin.Maximum = 3;
			this._sbLeftMargin.Minimum = 0;
			this._sbLeftMargin.Name = "_sbLeftMargin";
			this._sbLeftMargin.OutOfBoundsErrorMessageOnLeave = true;
			this._sbLeftMargin.Size = new System.Drawing.Size(48, 20);
			this._sbLeftMargin.TabIndex = 5;
			this._sbLeftMargin.Value = 0.25;
			// 
			// _lblRightMargin
			// 
			this._lblRightMargin.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblRightMargin.Location = new System.Drawing.Point(128, 48);
			this._lblRightMargin.Name = "_lblRightMargin";
			this._lblRightMargin.Size = new System.Drawing.Size(32, 16);
			this._lblRightMargin.TabIndex = 6;
			this._lblRightMargin.Text = "&Right:";
			// 
			// _lblLeftMargin
			// 
			this._lblLeftMargin.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblLeftMargin.Location = new System.Drawing.Point(128, 21);
			this._lblLeftMargin.Name = "_lblLeftMargin";
			this._lblLeftMargin.Size = new System.Drawing.Size(32, 16);
			this._lblLeftMargin.TabIndex = 4;
			this._lblLeftMargin.Text = "&Left:";
			// 
			// _lblBottomMargin
			// 
			this._lblBottomMargin.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblBottomMargin.Location = new System.Drawing.Point(12, 48);
			this._lblBottomMargin.Name = "_lblBottomMargin";
			this._lblBottomMargin.Size = new System.Drawing.Size(40, 16);
			this._lblBottomMargin.TabIndex = 2;
			this._lblBottomMargin.Text = "&Bottom:";
			// 
			// _lblTopMargin
			// 
			this._lblTopMargin.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblTopMargin.Location = new System.Drawing.Point(12, 21);
			this._lblTopMargin.Name = "_lblTopMargin";
			this._lblTopMargin.Size = new System.Drawing.Size(40, 16);
			this._lblTopMargin.TabIndex = 0;
			this._lblTopMargin.Text = "&Top:";
			// 
			// _sbRightMargin
			// 
			this._sbRightMargin.DecimalPlaces = 2;
			this._sbRightMargin.Decrement = 0.05;
			this._sbRightMargin.Increment = 0.1;
			this._sbRightMargin.Location = new System.Drawing.Point(164, 45);
			this._sbRightMargin.Maximum = 3;
			this._sbRightMargin.Minimum = 0;
			this._sbRightMargin.Name = "_sbRightMargin";
			this._sbRightMargin.OutOfBoundsErrorMessageOnLeave = true;
			this._sbRightMargin.Size = new System.Drawing.Size(48, 20);
			this._sbRightMargin.TabIndex = 7;
			this._sbRightMargin.Value = 0.25;
			// 
			// _rbPortrait
			// 
			this._rbPortrait.AutoSize = true;
			this._rbPortrait.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rbPortrait.Location = new System.Drawing.Point(12, 19);
			this._rbPortrait.Name = "_rbPortrait";
			this._rbPortrait.Size = new System.Drawing.Size(64, 18);
			this._rbPortrait.TabIndex = 0;
			this._rbPortrait.TabStop = true;
			this._rbPortrait.Text = "Portr&ait";
			// 
			// _rbLandscape
			// 
			this._rbLandscape.AutoSize = true;
			this._rbLandscape.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rbLandscape.Location = new System.Drawing.Point(12, 46);
			this._rbLandscape.Name = "_rbLandscape";
			this._rbLandscape.Size = new System.Drawing.Size(84, 18);
			this._rbLandscape.TabIndex = 1;
			this._rbLandscape.Text = "Lands&cape";
			// 
			// _btnOk
			// 
			this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOk.Location = new System.Drawing.Point(206, 116);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(73, 23);
			this._btnOk.TabIndex = 4;
			this._btnOk.Text = "OK";
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(285, 116);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(73, 23);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _rtbDetDesc
			// 
			this._rtbDetDesc.AcceptsTab = true;
            this._rtbDetDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._rtbDetDesc.DetectUrls = false;
			this._rtbDetDesc.Location = new System.Drawing.Point(16, 54);
			this._rtbDetDesc.MaxLength = 32767;
			this._rtbDetDesc.Name = "_rtbDetDesc";
			this._rtbDetDesc.Size = new System.Drawing.Size(344, 49);
			this._rtbDetDesc.TabIndex = 2;
			this._rtbDetDesc.Text = "";
			// 
			// _cbPermanent
			// 
			this._cbPermanent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._cbPermanent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPermanent.Location = new System.Drawing.Point(16, 120);
			this._cbPermanent.Name = "_cbPermanent";
			this._cbPermanent.Size = new System.Drawing.Size(112, 16);
			this._cbPermanent.TabIndex = 3;
			this._cbPermanent.Text = "&Permanent Report";
			// 
			// _cmbRptType
			// 
			this._cmbRptType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._cmbRptType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbRptType.Location = new System.Drawing.Point(138, 7);
			this._cmbRptType.Name = "_cmbRptType";
			this._cmbRptType.Size = new System.Drawing.Size(222, 21);
			this._cmbRptType.TabIndex = 1;
			this._cmbRptType.SelectedIndexChanged += new System.EventHandler(this.cmbRptType_SelectedIndexChanged);
			// 
			// lblReportType
			// 
			this.lblReportType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblReportType.Location = new System.Drawing.Point(16, 9);
			this.lblReportType.Name = "lblReportType";
			this.lblReportType.Size = new System.Drawing.Size(118, 16);
			this.lblReportType.TabIndex = 0;
			this.lblReportType.Text = "Report T&ype:";
			// 
			// _btnWatermark
			// 
			this._btnWatermark.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnWatermark.Location = new System.Drawing.Point(16, 5);
			this._btnWatermark.Name = "_btnWatermark";
			this._btnWatermark.Size = new System.Drawing.Size(153, 23);
			this._btnWatermark.TabIndex = 0;
			this._btnWatermark.Text = "&Watermark Settings...";
			this._btnWatermark.Click += new System.EventHandler(this._btnWatermark_Click);
			// 
			// _grpOrient
			// 
            this._grpOrient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._grpOrient.Controls.Add(this._rbPortrait);
			this._grpOrient.Controls.Add(this._rbLandscape);
			this._grpOrient.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._grpOrient.Location = new System.Drawing.Point(246, 112);
			this._grpOrient.Name = "_grpOrient";
			this._grpOrient.Size = new System.Drawing.Size(114, 72);
			this._grpOrient.TabIndex = 9;
			this._grpOrient.TabStop = false;
			this._grpOrient.Text = "Paper Orientation";
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(16, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Detailed Description:";
			// 
			// _lblTransDesc
			// 
			this._lblTransDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblTransDesc.Location = new System.Drawing.Point(16, 88);
			this._lblTransDesc.Name = "_lblTransDesc";
			this._lblTransDesc.Size = new System.Drawing.Size(118, 16);
			this._lblTransDesc.TabIndex = 6;
			this._lblTransDesc.Text = "Translated Desc:";
			// 
			// _txtTransDesc
			// 
            this._txtTransDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtTransDesc.Location = new System.Drawing.Point(139, 86);
			this._txtTransDesc.MaxLength = 80;
			this._txtTransDesc.Name = "_txtTransDesc";
			this._txtTransDesc.ReadOnly = true;
			this._txtTransDesc.Size = new System.Drawing.Size(222, 20);
			this._txtTransDesc.TabIndex = 7;
			// 
			// _pnlTop
			// 
			this._pnlTop.Controls.Add(this.lblReportType);
			this._pnlTop.Controls.Add(this._lblTransDesc);
			this._pnlTop.Controls.Add(this._lblReportName);
			this._pnlTop.Controls.Add(this._grpOrient);
			this._pnlTop.Controls.Add(this._txtTransDesc);
			this._pnlTop.Controls.Add(this._txtReportName);
			this._pnlTop.Controls.Add(this._txtReportDesc);
			this._pnlTop.Controls.Add(this._lblReportDesc);
			this._pnlTop.Controls.Add(this._cmbRptType);
			this._pnlTop.Controls.Add(this._grpMargins);
			this._pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._pnlTop.Location = new System.Drawing.Point(0, 0);
			this._pnlTop.Margin = new System.Windows.Forms.Padding(0);
			this._pnlTop.Name = "_pnlTop";
			this._pnlTop.Size = new System.Drawing.Size(380, 184);
			this._pnlTop.TabIndex = 0;
			// 
			// _pnlBottom
			// 
			this._pnlBottom.Controls.Add(this._btnWatermark);
			this._pnlBottom.Controls.Add(this.label1);
			this._pnlBottom.Controls.Add(this._rtbDetDesc);
			this._pnlBottom.Controls.Add(this._btnOk);
			this._pnlBottom.Controls.Add(this._cbPermanent);
			this._pnlBottom.Controls.Add(this._btnCancel);
			this._pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnlBottom.Location = new System.Drawing.Point(0, 446);
			this._pnlBottom.Margin = new System.Windows.Forms.Padding(0);
			this._pnlBottom.Name = "_pnlBottom";
			this._pnlBottom.Size = new System.Drawing.Size(380, 151);
			this._pnlBottom.TabIndex = 3;
			// 
			// _pnlProjOptions
			// 
			this._pnlProjOptions.Controls.Add(this._gbProjOptions);
			this._pnlProjOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this._pnlProjOptions.Location = new System.Drawing.Point(0, 184);
			this._pnlProjOptions.Margin = new System.Windows.Forms.Padding(0);
			this._pnlProjOptions.Name = "_pnlProjOptions";
			this._pnlProjOptions.Size = new System.Drawing.Size(380, 172);
			this._pnlProjOptions.TabIndex = 1;
			// 
			// _gbProjOptions
			// 
            this._gbProjOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbProjOptions.Controls.Add(this._cbExcludeAddlOpts);
			this._gbProjOptions.Controls.Add(this._cbExcludeCovFilter);
			this._gbProjOptions.Controls.Add(this._cbExcludeCatFilter);
			this._gbProjOptions.Controls.Add(this._cbIncludeActFilter);
			this._gbProjOptions.Controls.Add(this._cbIncludeSplitRR);
			this._gbProjOptions.Controls.Add(this._cbIncludeOrientation);
			this._gbProjOptions.Controls.Add(this._cbIncludeImages);
			this._gbProjOptions.Controls.Add(this._cbIncludbrimeRel);
			this._gbProjOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbProjOptions.Location = new System.Drawing.Point(16, 4);
			this._gbProjOptions.Name = "_gbProjOptions";
			this._gbProjOptions.Padding = new System.Windows.Forms.Padding(12, 6, 3, 3);
			this._gbProjOptions.Size = new System.Drawing.Size(344, 168);
			this._gbProjOptions.TabIndex = 0;
			this._gbProjOptions.TabStop = false;
			this._gbProjOptions.Text = "&Options";
			// 
			// _cbExcludeAddlOpts
			// 
			this._cbExcludeAddlOpts.AutoSize = true;
			this._cbExcludeAddlOpts.Dock = System.Windows.Forms.DockStyle.Top;
			this._cbExcludeAddlOpts.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbExcludeAddlOpts.Location = new System.Drawing.Point(12, 145);
			this._cbExcludeAddlOpts.Name = "_cbExcludeAddlOpts";
			this._cbExcludeAddlOpts.Size = new System.Drawing.Size(329, 18);
			this._cbExcludeAddlOpts.TabIndex = 7;
			this._cbExcludeAddlOpts.Text = "Exclude Print-Time Additional Options";
			this._cbExcludeAddlOpts.UseVisualStyleBackColor = true;
			// 
			// _cbExcludeCovFilter
			// 
			this._cbExcludeCovFilter.AutoSize = true;
			this._cbExcludeCovFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this._cbExcludeCovFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbExcludeCovFilter.Location = new System.Drawing.Point(12, 127);
			this._cbExcludeCovFilter.Name = "_cbExcludeCovFilter";
			this._cbExcludeCovFilter.Size = new System.Drawing.Size(329, 18);
			this._cbExcludeCovFilter.TabIndex = 6;
			this._cbExcludeCovFilter.Text = "Exclude Print-Time Coverage Filtering Functionality";
			this._cbExcludeCovFilter.UseVisualStyleBackColor = true;
			// 
			// _cbExcludeCatFilter
			// 
			this._cbExcludeCatFilter.AutoSize = true;
			this._cbExcludeCatFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this._cbExcludeCatFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbExcludeCatFilter.Location = new System.Drawing.Point(12, 109);
			this._cbExcludeCatFilter.Name = "_cbExcludeCatFilter";
			this._cbExcludeCatFilter.Size = new System.Drawing.Size(329, 18);
			this._cbExcludeCatFilter.TabIndex = 5;
			this._cbExcludeCatFilter.Text = "Exclude Print-Time Category Filtering Functionality";
			this._cbExcludeCatFilter.UseVisualStyleBackColor = true;
			// 
			// _cbIncludeActFilter
			// 
			this._cbIncludeActFilter.AutoSize = true;
			this._cbIncludeActFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this._cbIncludeActFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbIncludeActFilter.Location = new System.Drawing.Point(12, 91);
			this._cbIncludeActFilter.Name = "_cbIncludeActFilter";
			this._cbIncludeActFilter.Size = new System.Drawing.Size(329, 18);
			this._cbIncludeActFilter.TabIndex = 4;
			this._cbIncludeActFilter.Text = "Include Print-Time Activity Filtering Functionality";
			this._cbIncludeActFilter.UseVisualStyleBackColor = true;
			// 
			// _cbIncludeSplitRR
			// 
			this._cbIncludeSplitRR.AutoSize = true;
			this._cbIncludeSplitRR.Dock = System.Windows.Forms.DockStyle.Top;
			this._cbIncludeSplitRR.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbIncludeSplitRR.Location = new System.Drawing.Point(12, 73);
			this._cbIncludeSplitRR.Name = "_cbIncludeSplitRR";
			this._cbIncludeSplitRR.Size = new System.Drawing.Size(329, 18);
			this._cbIncludeSplitRR.TabIndex = 3;
			this._cbIncludeSplitRR.Text = "Include Split \'&&\' Items Option at Print-Time";
			this._cbIncludeSplitRR.UseVisualStyleBackColor = true;
			// 
			// _cbIncludeOrientation
			// 
			this._cbIncludeOrientation.AutoSize = true;
			this._cbIncludeOrientation.Dock = System.Windows.Forms.DockStyle.Top;
			this._cbIncludeOrientation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbIncludeOrientation.Location = new System.Drawing.Point(12, 55);
			this._cbIncludeOrientation.Name = "_cbIncludeOrientation";
			this._cbIncludeOrientation.Size = new System.Drawing.Size(329, 18);
			this._cbIncludeOrientation.TabIndex = 2;
			this._cbIncludeOrientation.Text = "Include Orientation Option at Print-Time";
			this._cbIncludeOrientation.UseVisualStyleBackColor = true;
			// 
			// _cbIncludeImages
			// 
			this._cbIncludeImages.AutoSize = true;
			this._cbIncludeImages.Dock = System.Windows.Forms.DockStyle.Top;
			this._cbIncludeImages.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbIncludeImages.Location = new System.Drawing.Point(12, 37);
			this._cbIncludeImages.Name = "_cbIncludeImages";
			this._cbIncludeImages.Size = new System.Drawing.Size(329, 18);
			this._cbIncludeImages.TabIndex = 1;
			this._cbIncludeImages.Text = "Include Images";
			// 
			// _cbIncludbrimeRel
			// 
			this._cbIncludbrimeRel.AutoSize = true;
			this._cbIncludbrimeRel.Dock = System.Windows.Forms.DockStyle.Top;
			this._cbIncludbrimeRel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbIncludbrimeRel.Location = new System.Drawing.Point(12, 19);
			this._cbIncludbrimeRel.Name = "_cbIncludbrimeRel";
			this._cbIncludbrimeRel.Size = new System.Drawing.Size(329, 18);
			this._cbIncludbrimeRel.TabIndex = 0;
			this._cbIncludbrimeRel.Text = "Include Sketch";
			// 
			// _pnlPrcLstOpts
			// 
			this._pnlPrcLstOpts.Controls.Add(this._gbPrcLstOpts);
			this._pnlPrcLstOpts.Dock = System.Windows.Forms.DockStyle.Top;
			this._pnlPrcLstOpts.Location = new System.Drawing.Point(0, 356);
			this._pnlPrcLstOpts.Margin = new System.Windows.Forms.Padding(0);
			this._pnlPrcLstOpts.Name = "_pnlPrcLstOpts";
			this._pnlPrcLstOpts.Size = new System.Drawing.Size(380, 45);
			this._pnlPrcLstOpts.TabIndex = 2;
			// 
			// _gbPrcLstOpts
			// 
            this._gbPrcLstOpts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbPrcLstOpts.Controls.Add(this._cbIncludeFiltering);
			this._gbPrcLstOpts.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbPrcLstOpts.Location = new System.Drawing.Point(16, 3);
			this._gbPrcLstOpts.Name = "_gbPrcLstOpts";
			this._gbPrcLstOpts.Size = new System.Drawing.Size(344, 42);
			this._gbPrcLstOpts.TabIndex = 0;
			this._gbPrcLstOpts.TabStop = false;
			this._gbPrcLstOpts.Text = "&Options";
			// 
			// _cbIncludeFiltering
			// 
			this._cbIncludeFiltering.AutoSize = true;
			this._cbIncludeFiltering.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbIncludeFiltering.Location = new System.Drawing.Point(12, 19);
			this._cbIncludeFiltering.Name = "_cbIncludeFiltering";
			this._cbIncludeFiltering.Size = new System.Drawing.Size(152, 18);
			this._cbIncludeFiltering.TabIndex = 0;
			this._cbIncludeFiltering.Text = "Include Price List Filtering";
			// 
			// _pnlSubdocOptions
			// 
			this._pnlSubdocOptions.Controls.Add(this._gbSubdocOpts);
			this._pnlSubdocOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this._pnlSubdocOptions.Location = new System.Drawing.Point(0, 401);
			this._pnlSubdocOptions.Margin = new System.Windows.Forms.Padding(0);
			this._pnlSubdocOptions.Name = "_pnlSubdocOptions";
			this._pnlSubdocOptions.Size = new System.Drawing.Size(380, 45);
			this._pnlSubdocOptions.TabIndex = 1;
			// 
			// _gbSubdocOpts
			// 
            this._gbSubdocOpts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbSubdocOpts.Controls.Add(this._cbExcludeFromParentList);
			this._gbSubdocOpts.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbSubdocOpts.Location = new System.Drawing.Point(16, 3);
			this._gbSubdocOpts.Name = "_gbSubdocOpts";
			this._gbSubdocOpts.Size = new System.Drawing.Size(344, 42);
			this._gbSubdocOpts.TabIndex = 1;
			this._gbSubdocOpts.TabStop = false;
			this._gbSubdocOpts.Text = "&Options";
			// 
			// _cbExcludeFromParentList
			// 
			this._cbExcludeFromParentList.AutoSize = true;
			this._cbExcludeFromParentList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbExcludeFromParentList.Location = new System.Drawing.Point(12, 19);
			this._cbExcludeFromParentList.Name = "_cbExcludeFromParentList";
			this._cbExcludeFromParentList.Size = new System.Drawing.Size(228, 18);
			this._cbExcludeFromParentList.TabIndex = 0;
			this._cbExcludeFromParentList.Text = "Exclude from Parent Report Selection List";
			// 
			// FrmSettings
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(380, 597);
			this.Controls.Add(this._pnlBottom);
			this.Controls.Add(this._pnlSubdocOptions);
			this.Controls.Add(this._pnlPrcLstOpts);
			this.Controls.Add(this._pnlProjOptions);
			this.Controls.Add(this._pnlTop);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(396, 550);
			this.Name = "FrmSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Report Information";
			this.Shown += new System.EventHandler(this.FrmSettings_Shown);
			this._grpMargins.ResumeLayout(false);
			this._grpOrient.ResumeLayout(false);
			this._grpOrient.PerformLayout();
			this._pnlTop.ResumeLayout(false);
			this._pnlTop.PerformLayout();
			this._pnlBottom.ResumeLayout(false);
			this._pnlProjOptions.ResumeLayout(false);
			this._gbProjOptions.ResumeLayout(false);
			this._gbProjOptions.PerformLayout();
			this._pnlPrcLstOpts.ResumeLayout(false);
			this._gbPrcLstOpts.ResumeLayout(false);
			this._gbPrcLstOpts.PerformLayout();
			this._pnlSubdocOptions.ResumeLayout(false);
			this._gbSubdocOpts.ResumeLayout(false);
			this._gbSubdocOpts.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Determine whether or not the specified TemplateTypeEnum should be available in the Report Type list.
		/// Issue 37122
		/// </summary>
		/// <param name="type"></param>
		/// <returns>True if it should be available</returns>
		private bool ShouldTemplateTypeBeAvailable(TemplateTypeEnum type)
		{
			// Users who may change permanent templates see every type, and the report's own type
			// is always offered. This check runs before the ContractEstimate test, so that type is
			// never removed for these users.
			if (FrmMain.CanModifyPermanentTemplates ||
			    type ==FrmReportEditor.ReportType)
				return true; // Everything is available
			
			// There are some cases where not all values should always be available.
			if (type == TemplateTypeEnum.ContractEstimate && !Xm8State.IsAvailable (AvailableEnum.ContractEstimates))
				return false;

			// Outside Save As, every type that got past the tests above is offered.
			if (!_isSaveAs)
				return true; // we only need to limit this restrictive stuff on Save As.

			// During Save As the current type picks a family, and only members of that family are
			// offered, along with the current type from the first rule. Example: saving an
			// Estimate offers Estimate, Narrative, ContractEstimate and FormattedNarrative.
			switch (FrmReportEditor.ReportType)
			{
				case TemplateTypeEnum.Estimate:
					if (type == TemplateTypeEnum.Narrative || type == TemplateTypeEnum.ContractEstimate ||
						type == TemplateTypeEnum.FormattedNarrative)
						return true;
					return false;

				case TemplateTypeEnum.Narrative:
					if (type == TemplateTypeEnum.Estimate || type == TemplateTypeEnum.ContractEstimate ||
						type == TemplateTypeEnum.FormattedNarrative)
						return true;
					return false;

				case TemplateTypeEnum.ContractEstimate:
					return type == TemplateTypeEnum.FormattedNarrative || type == TemplateTypeEnum.Estimate ||
						type == TemplateTypeEnum.Narrative;

				case TemplateTypeEnum.FormattedNarrative:
					return type == TemplateTypeEnum.ContractEstimate || type == TemplateTypeEnum.Estimate ||
						type == TemplateTypeEnum.Narrative;

				// Progress and ProjectResource share one list. Project, Sketch and the detail and
				// resource types each list most of this same group.
				case TemplateTypeEnum.Progress:
				case TemplateTypeEnum.ProjectResource:
					if (type == TemplateTypeEnum.Project ||
						type == TemplateTypeEnum.DetailResource ||
						type == TemplateTypeEnum.ResourceSummary ||
						type == TemplateTypeEnum.SketchDetail ||
						type == TemplateTypeEnum.DetailZenlelix ||
						type == TemplateTypeEnum.Sketch)
						return true;
					return false;
				case TemplateTypeEnum.Sketch:
					if (type == TemplateTypeEnum.Project ||
						type == TemplateTypeEnum.DetailResource ||
						type == TemplateTypeEnum.ResourceSummary ||
						type == TemplateTypeEnum.SketchDetail ||
						type == TemplateTypeEnum.DetailZenlelix ||
						type == TemplateTypeEnum.Progress)
						return true;
					return false;

				case TemplateTypeEnum.Project:
					return type == TemplateTypeEnum.Progress || type == TemplateTypeEnum.Sketch ||
						type == TemplateTypeEnum.SketchDetail || type == TemplateTypeEnum.ProjectResource ||
						type == TemplateTypeEnum.DetailResource || type == TemplateTypeEnum.ResourceSummary ||
						type == TemplateTypeEnum.DetailZenlelix;

				// Valuation, Workorder and AssignedEmployees offer each other plus Cost and
				// CostTypes, but Cost and CostTypes offer only each other.
				case TemplateTypeEnum.Valuation:
					return type == TemplateTypeEnum.Workorder || type == TemplateTypeEnum.AssignedEmployees ||
						type == TemplateTypeEnum.Cost || type == TemplateTypeEnum.CostTypes;
				case TemplateTypeEnum.Workorder:
					if (type == TemplateTypeEnum.Valuation || type == TemplateTypeEnum.AssignedEmployees ||
						type == TemplateTypeEnum.Cost || type == TemplateTypeEnum.CostTypes)
						return true;
					return false;
				case TemplateTypeEnum.AssignedEmployees:
					return type == TemplateTypeEnum.Valuation || type == TemplateTypeEnum.Workorder ||
						type == TemplateTypeEnum.Cost || type == TemplateTypeEnum.CostTypes;

				case TemplateTypeEnum.DetailZenlelix:
					return type == TemplateTypeEnum.Project || type == TemplateTypeEnum.SketchDetail ||
						type == TemplateTypeEnum.Progress || type == TemplateTypeEnum.Sketch ||
						type == TemplateTypeEnum.ProjectResource || type == TemplateTypeEnum.DetailResource ||
						type == TemplateTypeEnum.ResourceSummary;
				case TemplateTypeEnum.DetailResource:
					if (type == TemplateTypeEnum.Project ||
						type == TemplateTypeEnum.DetailZenlelix ||
						type == TemplateTypeEnum.Progress ||
						type == TemplateTypeEnum.Sketch ||
						type == TemplateTypeEnum.SketchDetail ||
						type == TemplateTypeEnum.ProjectResource ||
						type == TemplateTypeEnum.ResourceSummary)
						return true;
					return false;
				case TemplateTypeEnum.SketchDetail:
					if (type == TemplateTypeEnum.Project ||
						type == TemplateTypeEnum.DetailZenlelix ||
						type == TemplateTypeEnum.Progress ||
						type == TemplateTypeEnum.Sketch ||
						type == TemplateTypeEnum.DetailResource ||
						type == TemplateTypeEnum.ResourceSummary)
						return true;
					return false;
				case TemplateTypeEnum.ResourceSummary:
					if (type == TemplateTypeEnum.Project ||
						type == TemplateTypeEnum.DetailZenlelix ||
						type == TemplateTypeEnum.Progress ||
						type == TemplateTypeEnum.Sketch ||
						type == TemplateTypeEnum.SketchDetail ||
						type == TemplateTypeEnum.ProjectResource ||
						type == TemplateTypeEnum.DetailResource)
						return true;
					return false;
				// From here on most cases pair two types, and each type offers only its partner.
				case TemplateTypeEnum.PriceList:
					return type == TemplateTypeEnum.PricelistSubDoc;
				case TemplateTypeEnum.PricelistSubDoc:
					return type == TemplateTypeEnum.PriceList;
				case TemplateTypeEnum.Cost:
					return type == TemplateTypeEnum.CostTypes;
				case TemplateTypeEnum.CostTypes:
					return type == TemplateTypeEnum.Cost;
				case TemplateTypeEnum.ZENLELIX:
					return type == TemplateTypeEnum.ZENLELIXNarrative;
				case TemplateTypeEnum.ZENLELIXNarrative:
					return type == TemplateTypeEnum.ZENLELIX;
				case TemplateTypeEnum.CostCategory:
					return type == TemplateTypeEnum.CostCategorySource;
				case TemplateTypeEnum.CostCategorySource:
					return type == TemplateTypeEnum.CostCategory;
				case TemplateTypeEnum.Coverage:
					return type == TemplateTypeEnum.CoverageFlat;
				case TemplateTypeEnum.CoverageFlat:
					return type == TemplateTypeEnum.Coverage;
				case TemplateTypeEnum.Activity:
					return type == TemplateTypeEnum.ActivityNarrative;
				case TemplateTypeEnum.ActivityNarrative:
					return type == TemplateTypeEnum.Activity;
				case TemplateTypeEnum.ItemVariable:
					return type == TemplateTypeEnum.ItemVariableNarrative;
				case TemplateTypeEnum.ItemVariableNarrative:
					return type == TemplateTypeEnum.ItemVariable;
				case TemplateTypeEnum.WorkOrderListing:
					return type == TemplateTypeEnum.WorkOrderListingNarrative;
				case TemplateTypeEnum.WorkOrderListingNarrative:
					return type == TemplateTypeEnum.WorkOrderListing;
				case TemplateTypeEnum.ProgressCloseout:
					return type == TemplateTypeEnum.ProgressCloseoutImages;
				case TemplateTypeEnum.ProgressCloseoutImages:
					return type == TemplateTypeEnum.ProgressCloseout;
				// CostType, CostTypeNarrtaive and LaborDistribution form a group of three, and
				// each offers the other two.
				case TemplateTypeEnum.CostType:
					return type == TemplateTypeEnum.CostTypeNarrtaive ||
						type == TemplateTypeEnum.LaborDistribution;
				case TemplateTypeEnum.CostTypeNarrtaive:
					return type == TemplateTypeEnum.CostType ||
						type == TemplateTypeEnum.LaborDistribution;
				case TemplateTypeEnum.LaborDistribution:
					return type == TemplateTypeEnum.CostType ||
						type == TemplateTypeEnum.CostTypeNarrtaive;
				// Any type not listed offers only itself during Save As, through the first rule.
				default:
					return false;
			}
		} // ShouldTemplateTypeBeAvailable(...)

		/// <summary>
		/// Populates the form.
		/// </summary>
		private void PopulateForm()
		{
			// With no current type the first item is selected, which raises SelectedIndexChanged
			// and so sets _reportType. Otherwise the item is chosen by its display text, so that
			// text must match what AddEnumValueToCombo showed.
			if(FrmReportEditor.ReportType == TemplateTypeEnum.Unknown)
			{
				if(_cmbRptType.Items.Count != 0)
				{
					_cmbRptType.SelectedIndex = 0;
				}
			}
			else
			{
				_cmbRptType.Text = new TemplateType().TemplateTypeList.GetDisplayText(FrmReportEditor.ReportType);
			}
			// A new name starts empty, so the name box and the type combo stay editable below.
			_txtReportName.Text = (!_newName) ? FrmReportEditor.ReportName : string.Empty;

			// The description is read for the current culture.
			_txtReportDesc.Text = FrmReportEditor.GetReportDesc(Xm8State.CultureCode);
			// A description that starts with Report.RESOURCE_CONSTANT is shown next to its display
			// string in the read-only box. Otherwise the translated row is hidden.
			if(_txtReportDesc.Text.StartsWith(Report.RESOURCE_CONSTANT))
			{
                _txtTransDesc.Text = Report.GetDisplayString(_txtReportDesc.Text, Xm8State.CultureCode);
			}
			else
			{
				_lblTransDesc.Visible = false;
				_txtTransDesc.Visible = false;
			}
			// A report that already has a name keeps its name and type locked here. Only an empty
			// name, such as with newName, leaves both editable.
			if(_txtReportName.Text.Length != 0)
			{
				_txtReportName.Enabled = false;
				_cmbRptType.Enabled = false;
			}
			// Uses the _reportType set by the combo selection above. The Shown handler runs it
			// again.
			ConfigureOptions();

            // The spinners work in doubles, range 0 to 3 with two decimals, and step up by 0.1 and
            // down by 0.05.
            _sbLeftMargin.Value = Convert.ToDouble(FrmReportEditor.LeftMargin);
			_sbRightMargin.Value = Convert.ToDouble(FrmReportEditor.RightMargin);
			_sbTopMargin.Value = Convert.ToDouble(FrmReportEditor.TopMargin);
			_sbBottomMargin.Value = Convert.ToDouble(FrmReportEditor.BottomMargin);
			_rbPortrait.Checked = (FrmReportEditor.Orientation == PaperOrientation.Portrait);
			_rbLandscape.Checked = (FrmReportEditor.Orientation == PaperOrientation.Landscape);
			_rtbDetDesc.Text = FrmReportEditor.DetailInfo.GetString(Xm8State.CultureCode);
			_cbPermanent.Checked = FrmReportEditor.Permanent;
			// A permanent report opened for a plain save by a user without permission has every
			// field disabled. OK then writes back the same values.
			if(_cbPermanent.Checked && !_isSaveAs && !FrmMain.CanModifyPermanentTemplates)
			{
				_txtReportName.Enabled = false;
				_txtReportDesc.Enabled = false;
				_grpMargins.Enabled = false;
				_sbRightMargin.Enabled = false;
				_lblRightMargin.Enabled = false;
				_sbLeftMargin.Enabled = false;
				_lblLeftMargin.Enabled = false;
				_sbBottomMargin.Enabled = false;
				_lblBottomMargin.Enabled = false;
				_sbTopMargin.Enabled = false;
				_lblTopMargin.Enabled = false;
				_grpOrient.Enabled = false;
				_rbLandscape.Enabled = false;
				_rbPortrait.Enabled = false;
				_gbProjOptions.Enabled = false;
				_gbPrcLstOpts.Enabled = false;
				_gbSubdocOpts.Enabled = false;
				_rtbDetDesc.Enabled = false;
			}
			// A Save As copy always starts as not permanent. Only users with permission can see
			// the box and check it again.
			if(_isSaveAs)
			{
				_cbPermanent.Checked = false;
			}
			_cbPermanent.Visible = FrmMain.CanModifyPermanentTemplates;
		}

		/// <summary>
		/// Option check boxes are read back on OK only while they are visible, so ConfigureOptions
		/// decides what gets stored.
		/// </summary>
		private CheckBox _cbIncludbrimeRel;
		private CheckBox _cbIncludeImages;
		private CheckBox _cbIncludeOrientation;
		private GroupBox _grpOrient;
		private Label label1;
		private Core.UI.SpinnerBase _sbRightMargin;
		private Core.UI.SpinnerBase _sbLeftMargin;
		private Core.UI.SpinnerBase _sbBottomMargin;
		private Core.UI.SpinnerBase _sbTopMargin;
		private Label _lblTransDesc;
		private TextBox _txtTransDesc;
		private Panel _pnlTop;
		private Panel _pnlBottom;
		private Panel _pnlProjOptions;
		private Panel _pnlSubdocOptions;
		private GroupBox _gbProjOptions;
		private CheckBox _cbIncludeSplitRR;
		private Panel _pnlPrcLstOpts;
		private GroupBox _gbPrcLstOpts;
		private CheckBox _cbIncludeFiltering;
		private CheckBox _cbExcludeAddlOpts;
		private CheckBox _cbExcludeCovFilter;
		private CheckBox _cbExcludeCatFilter;
		private CheckBox _cbIncludeActFilter;
		private GroupBox _gbSubdocOpts;
		private CheckBox _cbExcludeFromParentList;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Shows the option panels that apply to the selected report type.
		/// </summary>
		private void ConfigureOptions()
		{
			// At most one of the three option panels is shown, picked by _reportType. Unknown
			// falls to the default case and hides all three.
			switch(_reportType)
			{
				// These types get the full project options.
				case TemplateTypeEnum.SketchDetailZenlelix:
				case TemplateTypeEnum.Progress:
				case TemplateTypeEnum.Sketch:
				case TemplateTypeEnum.Project:
				case TemplateTypeEnum.Valuation:
				case TemplateTypeEnum.Workorder:
				case TemplateTypeEnum.DetailZenlelix:
				case TemplateTypeEnum.DetailResource:
				case TemplateTypeEnum.DetailResourceZenlelix:
				case TemplateTypeEnum.ProjectResource:
				case TemplateTypeEnum.ResourceSummary:
				case TemplateTypeEnum.ProgressResource:
				case TemplateTypeEnum.ProductionRate:
					ConfigureForProject(false);
					break;
				// These types pass true, which hides the split option and the additional options
				// box.
				case TemplateTypeEnum.CostCategory:
				case TemplateTypeEnum.Coverage:
				case TemplateTypeEnum.Activity:
				case TemplateTypeEnum.ItemVariable:
				case TemplateTypeEnum.WorkOrderListing:
				case TemplateTypeEnum.ProgressCloseout:
					ConfigureForProject(true);
					break;
				// Price list reports show only the filtering box, loaded from FrmReportEditor.
				case TemplateTypeEnum.PriceList:
					_pnlProjOptions.Hide();
					_pnlSubdocOptions.Hide();
					_pnlPrcLstOpts.Show();
					_cbIncludeFiltering.Checked = FrmReportEditor.IncludePriceListFiltering;
					break;
				// Subdocument and narrative types show only the exclude-from-parent-list option.
				case TemplateTypeEnum.Narrative:
				case TemplateTypeEnum.FormattedNarrative:
				case TemplateTypeEnum.SketchDetail:
				case TemplateTypeEnum.AssignedEmployees:
				case TemplateTypeEnum.ExceptionAnswer:
				case TemplateTypeEnum.PricelistSubDoc:
				case TemplateTypeEnum.CostTypes:
				case TemplateTypeEnum.CostCategorySource:
				case TemplateTypeEnum.CoverageFlat:
				case TemplateTypeEnum.ActivityNarrative:
				case TemplateTypeEnum.ItemVariableNarrative:
				case TemplateTypeEnum.WorkOrderListingNarrative:
				case TemplateTypeEnum.ProgressCloseoutImages:
				case TemplateTypeEnum.CostTypeNarrtaive:
				case TemplateTypeEnum.MailMerge:
					_pnlProjOptions.Hide();
					_pnlPrcLstOpts.Hide();
					_pnlSubdocOptions.Show();
					_cbExcludeFromParentList.Checked = FrmReportEditor.ExcludeFromParentSelectionList;
					break;
				default:
					_pnlProjOptions.Hide();
					_pnlPrcLstOpts.Hide();
					_pnlSubdocOptions.Hide();
					break;
			}
		}

		/// <summary>
		/// Configures the form for Project based reports.
		/// </summary>
		/// <param name="isValuationType"></param>
		private void ConfigureForProject(bool isValuationType)
		{
			_pnlSubdocOptions.Hide();
			_pnlPrcLstOpts.Hide();
			_pnlProjOptions.Show();
			// All seven boxes are made visible first, so boxes hidden for an earlier type reappear
			// after the type changes. The sketch box is never hidden here.
			_cbIncludeImages.Visible = _cbIncludeOrientation.Visible = _cbIncludeSplitRR.Visible =
				_cbExcludeAddlOpts.Visible = _cbIncludeActFilter.Visible = _cbExcludeCatFilter.Visible = _cbExcludeCovFilter.Visible = true;
			// The check states are reloaded from FrmReportEditor on every call, so changing the
			// type drops any ticks made in the dialog.
			_cbIncludbrimeRel.Checked = FrmReportEditor.IncludeSkt;
			_cbIncludeImages.Checked = FrmReportEditor.IncludeImgs;
			_cbIncludeOrientation.Checked = FrmReportEditor.IncludeLandscape;
			_cbIncludeSplitRR.Checked = FrmReportEditor.IncludeSplitRR;
			_cbExcludeAddlOpts.Checked = FrmReportEditor.UIAdditionOptNoShow;
			_cbIncludeActFilter.Checked = FrmReportEditor.UIShowActivityFilter;
			_cbExcludeCatFilter.Checked = FrmReportEditor.UICategoryNoShow;
			_cbExcludeCovFilter.Checked = FrmReportEditor.UICoverageNoShow;
			if(isValuationType)
			{
				_cbIncludeSplitRR.Visible = _cbIncludeSplitRR.Checked = false;  
				_cbExcludeAddlOpts.Visible = _cbIncludeSplitRR.Checked = false;
			}
			// Valuation and Workorder hide and clear every box except the sketch box, so OK stores
			// false for all of them.
			if(_reportType == TemplateTypeEnum.Valuation || _reportType == TemplateTypeEnum.Workorder)
			{
				_cbIncludeImages.Visible = _cbIncludeImages.Checked = false;
				_cbIncludeOrientation.Visible = _cbIncludeOrientation.Checked = false;
				_cbIncludeSplitRR.Visible = _cbIncludeSplitRR.Checked = false;

				// These aren't really settings for the report, but we want to make them
				// available to print at different times. Hide them to make it less confusing.
				
				_cbExcludeAddlOpts.Visible = _cbExcludeAddlOpts.Checked = false;
				_cbIncludeActFilter.Visible = _cbIncludeActFilter.Checked = false;
				_cbExcludeCatFilter.Visible = _cbExcludeCatFilter.Checked = false;
				_cbExcludeCovFilter.Visible = _cbExcludeCovFilter.Checked = false;
			}

			// Determine the visible checkbox entries so that the group box size can
			// be determined.

			MiscUI.AdjustHeightToVisibleControls(_gbProjOptions, false);
			// The panel is sized after the group box, so it fits the group box's new height.
			MiscUI.AdjustHeightToVisibleControls(_pnlProjOptions, false, 0);
		}

		/// <summary>
		/// Handles the OK button click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnOk_Click(object sender, EventArgs e)
		{
			// Cleared first because the designer gives this button DialogResult.OK. Without this,
			// a failed name check would still close the form.
			DialogResult = DialogResult.None;
			string				msg = "";
			bool				valid;
			// With a template table, ReportTemplateDoc.ValidateName also takes _newName. Otherwise
			// ReportTemplateSelectionItem checks the name alone. Either call fills msg on failure.
			if(_templateTbl != null)
			{
				valid = Xm8State.CoreTables.ReportTemplateDoc.ValidateName(_txtReportName.Text, _newName, ref msg);
			}
			else
			{
				valid = ReportTemplateSelectionItem.ValidateName(_txtReportName.Text, ref msg);
			}
			// An invalid name shows the message and focuses the name box. The dialog stays open
			// and nothing is written.
			if(!valid)
			{
				MessageBoxOld.Warning(this, msg);
				_txtReportName.Focus();
				return;
			}
			// A hidden box counts as false even if it is checked. Example: a Valuation report
			// hides Include Images, so includeImg is false.
			bool includeSkt = _cbIncludbrimeRel.Checked && _cbIncludbrimeRel.Visible;
			bool includeImg = _cbIncludeImages.Checked && _cbIncludeImages.Visible;
			bool includeOrient = _cbIncludeOrientation.Checked && _cbIncludeOrientation.Visible;
			bool includeFiltering = _cbIncludeFiltering.Checked && _cbIncludeFiltering.Visible;
			bool includeSplitRR = _cbIncludeSplitRR.Checked && _cbIncludeSplitRR.Visible;
			bool excludeAddOpts = _cbExcludeAddlOpts.Checked && _cbExcludeAddlOpts.Visible;
			bool includeActFilter = _cbIncludeActFilter.Checked && _cbIncludeActFilter.Visible;
			bool excludeCatFilter = _cbExcludeCatFilter.Checked && _cbExcludeCatFilter.Visible;
			bool excludeCovFilter = _cbExcludeCovFilter.Checked && _cbExcludeCovFilter.Visible;
			
			// Issue 41016: More unnecessary checkbox checking only mitigated by the addition of the _cbExcludeAddlOpts 
			// checkbox for a super weird function not used often.
			bool excludeFromParentList = _cbExcludeFromParentList.Checked && _cbExcludeFromParentList.Visible;
			
			// Any difference between the editor and the form marks the report unsaved, but only
			// when the owner is a FrmMain.
			if(FrmReportEditor.ReportName != _txtReportName.Text 
				|| FrmReportEditor.GetReportDesc(Xm8State.CultureCode) != _txtReportDesc.Text
				|| FrmReportEditor.ReportType != _reportType
				|| FrmReportEditor.LeftMargin != Convert.ToSingle(_sbLeftMargin.Value)
				|| FrmReportEditor.RightMargin != Convert.ToSingle(_sbRightMargin.Value)
				|| FrmReportEditor.TopMargin != Convert.ToSingle(_sbTopMargin.Value)
				|| FrmReportEditor.BottomMargin != Convert.ToSingle(_sbBottomMargin.Value)
				|| FrmReportEditor.Orientation != ((_rbPortrait.Checked) ? PaperOrientation.Portrait : PaperOrientation.Landscape)
				|| FrmReportEditor.DetailInfo.GetString(Xm8State.CultureCode) != _rtbDetDesc.Text
				|| FrmReportEditor.Permanent != _cbPermanent.Checked
				|| FrmReportEditor.IncludeSkt != includeSkt
				|| FrmReportEditor.IncludeImgs != includeImg
				|| FrmReportEditor.IncludeLandscape != includeOrient
				|| FrmReportEditor.IncludeSplitRR != includeSplitRR
				|| FrmReportEditor.UIAdditionOptNoShow != excludeAddOpts
				|| FrmReportEditor.UIShowActivityFilter != includeActFilter
				|| FrmReportEditor.UICategoryNoShow != excludeCatFilter
				|| FrmReportEditor.UICoverageNoShow != excludeCovFilter
				|| FrmReportEditor.ExcludeFromParentSelectionList != excludeFromParentList)
			{
				if(Owner is FrmMain)
				{
					((FrmMain)Owner).SetReportSaved(false);
				}
			}
			// Every value is written back even when nothing changed.
			FrmReportEditor.ReportName = _txtReportName.Text;
			FrmReportEditor.SetReportDesc(Xm8State.CultureCode, _txtReportDesc.Text);
			FrmReportEditor.ReportType = _reportType;
			FrmReportEditor.LeftMargin = Convert.ToSingle(_sbLeftMargin.Value);
			FrmReportEditor.RightMargin = Convert.ToSingle(_sbRightMargin.Value);
			FrmReportEditor.TopMargin = Convert.ToSingle(_sbTopMargin.Value);
			FrmReportEditor.BottomMargin = Convert.ToSingle(_sbBottomMargin.Value);
			FrmReportEditor.Orientation = (_rbPortrait.Checked) ? PaperOrientation.Portrait : PaperOrientation.Landscape;
			// Keeps OrientationData in step with the editor's orientation.
			OrientationData.orientationType = FrmReportEditor.Orientation;
			FrmReportEditor.DetailInfo.SetString(Xm8State.CultureCode, _rtbDetDesc.Text);
			FrmReportEditor.Permanent = _cbPermanent.Checked;
			FrmReportEditor.IncludeSkt = includeSkt;
			FrmReportEditor.IncludeImgs = includeImg;
			FrmReportEditor.IncludeLandscape = includeOrient;
			FrmReportEditor.IncludePriceListFiltering = includeFiltering;
			FrmReportEditor.IncludeSplitRR = includeSplitRR;
			FrmReportEditor.UIAdditionOptNoShow = excludeAddOpts;
			FrmReportEditor.UIShowActivityFilter = includeActFilter;
			FrmReportEditor.UICategoryNoShow = excludeCatFilter;
			FrmReportEditor.UICoverageNoShow = excludeCovFilter;
			FrmReportEditor.ExcludeFromParentSelectionList = excludeFromParentList;
			// Set again after the None above, then the form is closed.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Closes the Form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnCancel_Click(object sender, EventArgs e)
		{
			// The designer gives this button DialogResult.Cancel, so nothing is written to
			// FrmReportEditor. A watermark already accepted in its own dialog stays in _wmToken.
			Close();
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbRptType_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox		c = sender as ComboBox;

			if(c != null)
			{
				// Unknown is the fallback when the selected item yields no enum value.
				// ConfigureOptions then hides all the option panels.
				_reportType = CoreForm.GetComboEnumValue<TemplateTypeEnum>(c, TemplateTypeEnum.Unknown);
				ConfigureOptions();
			}
		}

		/// <summary>
		/// Removes whitespace from the ReportName on text change.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _txtReportName_TextChanged(object sender, EventArgs e)
		{
			TextBox			txt = sender as TextBox;

			if(txt != null)
			{
				// The caret index is saved first because replacing Text moves the caret.
				int selStart = txt.SelectionStart;
				// Leading and trailing spaces are removed as they are typed, so the name can never
				// start or end with a space.
				txt.Text = txt.Text.Trim();
				if(selStart != -1)
				{
					txt.SelectionStart = selStart;
				}
			}
		}

		/// <summary>
		/// Show the watermark settings form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnWatermark_Click(object sender, EventArgs e)
		{
			// A fresh dialog is made on each click. It is preloaded with the current watermark, if
			// any.
			FrmWatermark	wmform = new FrmWatermark();

			if(_wmToken != null)
			{
				wmform.Watermark = _wmToken;
			}

			if(wmform.ShowDialog(this) == DialogResult.OK)
			{
				// A copy of the dialog's watermark is stored. If the dialog returns OK with no
				// watermark, _wmToken becomes null and the watermark is cleared.
				_wmToken = (wmform.Watermark != null) ? (WatermarkToken)wmform.Watermark.Copy() : null;
			}
		}

		/// <summary>
		/// Make sure the form gets sized correctly.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FrmSettings_Shown(object sender, EventArgs e)
		{
			// Runs again once the form is visible so the option panels and group box heights are
			// laid out for the shown form.
			ConfigureOptions();
		}
	} // FrmSettings
}
