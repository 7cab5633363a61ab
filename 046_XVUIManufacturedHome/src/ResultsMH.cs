using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using XV.UI;
using XV.UI.Residential;
using Ixrerio.UI.Low;
using XV;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.UI.Writer;
using Ixrerio.UI.EWD;
using Core.Interface.ITables;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;

namespace XV.UI.ManufacturedHome
{
	// ResultsMH
	// -------------------------------------------------------------------------
	public class ResultsMH : XV.UI.XVWriterChild, IPage
	{
		private const int LABEL_MARGIN_WIDTH = 10;
		private const int LABEL_HEIGHT = 16;
		private const int CENTERED_LABEL_MARGIN = 34;
		private List<Control> _costBreakdownControls = new List<Control>();
		private List<CostBreakdown> _costBreakdowns = new List<CostBreakdown>();
		private MHUpgradeResultGroupsDisplay _flooringGroup;
		private MHUpgradeResultGroupsDisplay _interiorGroup;
		private MHUpgradeResultGroupsDisplay _kitchensGroup;
		private MHUpgradeResultGroupsDisplay _exteriorGroup;
		private MHUpgradeResultGroupsDisplay _systemsGroup;
		int _bottomMostCostBreakdown;
		int _maxWidth;

		//XV DATA
		private XV.XVDataMH _pXVData;
		private XVWriterMH _pXVWrit;
		private System.Windows.Forms.Panel _innerPanel;
		private System.Windows.Forms.Panel _panelNotes;
		private System.Windows.Forms.Label _lblDisclaimer;
		private System.Windows.Forms.Label _labelNotes;
		private System.Windows.Forms.Label _lblBigDisclaimer;
		private System.Windows.Forms.Label _lblEstimatedReplacementCostHeader;
		private System.Windows.Forms.Label _underlineERC;
		private System.Windows.Forms.Label _lblCostBreakdownHeader;
		private System.Windows.Forms.Label _underlineCost;
		private System.Windows.Forms.Label _lblProfileInformationHeader;
		private System.Windows.Forms.Label _underlineProfile;
		private System.Windows.Forms.Label _lblAdministrativeInformationHeader;
		private System.Windows.Forms.Label _underlineAdmin;
		private System.Windows.Forms.Label _lblSquareFeet;
		private System.Windows.Forms.Label _lblPricingArea;
		private System.Windows.Forms.Label _lblDateCalculated;
		private System.Windows.Forms.Label _lblDateEntered;
		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.Label _lblResultsTitle;
		private System.Windows.Forms.Label _lblNameHeader;
		private System.Windows.Forms.Label _lblPricingAreaHeader;
		private System.Windows.Forms.Label _lblStreetAddressHeader;
		private System.Windows.Forms.Label _lblDateCalculatedHeader;
		private System.Windows.Forms.Label _lblDateEnteredHeader;
		private System.Windows.Forms.Label _lblCityStateZipHeader;
		private System.Windows.Forms.Label _lblConfigurationHeader;
		private System.Windows.Forms.Label _lblBuiltInHeader;
		private System.Windows.Forms.Label _lblSquareFeetHeader;
		private System.Windows.Forms.Label _lblStreetAddress;
		private System.Windows.Forms.Label _lblCityStateZip;
		private System.Windows.Forms.Label _lblConfiguration;
		private System.Windows.Forms.Label _lblBuiltIn;
		private System.Windows.Forms.Label _lblTotalHeader;
		private System.Windows.Forms.Label _lblManufacturer;
		private System.Windows.Forms.Label _lblManufacturerHeader;
		private System.Windows.Forms.Label _lblTotal;
		private System.Windows.Forms.Label _lblPricePerSquareFootHeader;
		private System.Windows.Forms.Label _lblPricePerSquareFoot;
		private System.Windows.Forms.Label _lblFoundationHeader;
		private System.Windows.Forms.Label _lblSlope;
		private System.Windows.Forms.Label _lblSlopeHeader;
		private System.Windows.Forms.Label _lblFoundationTypeHeader;
		private System.Windows.Forms.Label _lblFoundationMaterialHeader;
		private System.Windows.Forms.Label _lblFoundationType;
		private System.Windows.Forms.Label _lblFoundationMaterial;
		private System.Windows.Forms.Label _underlineFoundation;
		private System.Windows.Forms.Label _lblACVDisclaimer;
		private System.Windows.Forms.Label _lblACVTotal;
		private System.Windows.Forms.Label _lblACVTotalHeader;
		private System.Windows.Forms.CheckBox _doNotReport;
		private System.Windows.Forms.LinkLabel _chgStatus1;
		private System.Windows.Forms.Label _status;
		private bool _showACV = true;
		private System.Windows.Forms.Label _lblAuxiliaryStructuresMH;
		private System.ComponentModel.Container components = null;

		//-----------------------------------
		public ResultsMH()
		{
			// this call is to get around a caching issue with the design time director
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Translate the UI to Spanish (if dll Localized for "es" or residential.dll is translated)
			Core.UI.LanguageReplacer.Replace(this);
		}

		// --------------------------------------------
		// Initialize
		public void Initialize(XV.XVDataMH xvData, XVWriterMH xvWrit)
		{
			_pXVWrit = xvWrit;
			_pXVData = xvData;
			// The base-class _type field is set to 2 here; its meaning is defined elsewhere.
			_type = 2;
			_innerPanel.BackColor = Color.White;
			// The inner panel starts at the control's size; AdjustTotalHeight later resizes both
			// together.
			_innerPanel.Size = this.Size;
			_innerPanel.Paint += new PaintEventHandler(_innerPanel_Paint);
			// Create the group controls and add to the panel

			CreateGroupControls();

			// Record Only is shown only when the REPORTONLYFLAG feature is available; otherwise it
			// stays hidden and unchecked.
			if (!((Core.Interface.ITables.ICoreState)_pXVWrit.GetEDPL().ED.Xm8State).IsAvailable(Core.Interface.ITables.AvailableEnum.NOT_REPORTED))
			{
				_doNotReport.Hide();
			}
			else
			{
				// Need to move this show to fix tab order issue
				_doNotReport.Show();
				// Setting Checked raises CheckedChanged, which writes the same value back to
				// DoNotReport.
				_doNotReport.Checked = _pXVWrit.GetEDPL().ED.Info.DoNotReport;
			}

			// Update Project information label
			RefreshStatus();
		}// Initialize

		// --------------------------------------------
		// RefreshStatus
		public void RefreshStatus()
		{
            EDPL projInfo = _pXVWrit.GetEDPL();
			EstData estData = projInfo.ED;
            bool isReadOnly = estData.IsReadOnly() ;
			ProjInfoDoc info = estData.Info;

			// Listed statuses, or an explicit ProgressLock, freeze the Record Only checkbox. They
			// also switch the link to offer In Progress instead of In Transit.
			bool progressLock = info.Status == ProjectStatus.Completed ||
							info.Status == ProjectStatus.Review ||
							info.Status == ProjectStatus.Uploaded ||
							info.Status == ProjectStatus.Completed ||
							info.Status == ProjectStatus.Closed ||
							info.ProgressLock;

			// The checkbox is enabled if the appropriate permissions are set, and the progress
			// is not listed as inTransit or Reviewed or Corrections post-field have been made
			bool correctionsPreField = (info.CorrectedCnt > 0) && !_doNotReport.Checked;
			_doNotReport.Enabled = (!progressLock && !isReadOnly && !correctionsPreField);

			bool isAssigned   = info.IsAsgn;
			bool isQRA        = info.IsQRAsgn;
			// The XCORESTX assignment code is treated as a field assignment for the status text.
			bool isFieldAsgn = info.IsFieldAsgn || (info.AsgnCode == "XCORESTX");
			bool isCollab    = info.Collaborate;
			bool isProgLock  = info.ProgressLock;

            _status.Text = ProjInfoDoc.ProjectStatusString(info.Status, isAssigned, isFieldAsgn, isQRA, isCollab, isProgLock);

            if (!isReadOnly)
            {
                _chgStatus1.Text = Ixrerio.Data.Res.RS.CHANGE_VAL_STATUS(ProjInfoDoc.ProjectStatusString(progressLock ? ProjectStatus.InProgress : ProjectStatus.Completed, isAssigned, isFieldAsgn, isQRA, isCollab, isProgLock));
                _chgStatus1.Visible = true;
            }
            else
            {
                _chgStatus1.Text = "";
                // In read-only mode the link is hidden and its Tag marks the read-only state.
                _chgStatus1.Tag = ProjectStatus.READ_ONLY;
                _chgStatus1.Visible = false;
            }
		} // RefreshStatus


		// --------------------------------------------
		// _innerPanel_Paint
		private void _innerPanel_Paint(object sender, PaintEventArgs e)
		{
			XVWriterChild.PaintBorderOn(_innerPanel, e);
		} // _innerPanel_Paint


		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultsMH));
			this._innerPanel = new System.Windows.Forms.Panel();
			this._chgStatus1 = new System.Windows.Forms.LinkLabel();
			this._status = new System.Windows.Forms.Label();
			this._doNotReport = new System.Windows.Forms.CheckBox();
			this._lblSlope = new System.Windows.Forms.Label();
			this._lblSlopeHeader = new System.Windows.Forms.Label();
			this._lblFoundationTypeHeader = new System.Windows.Forms.Label();
			this._lblFoundationMaterialHeader = new System.Windows.Forms.Label();
			this._lblFoundationType = new System.Windows.Forms.Label();
			this._lblFoundationMaterial = new System.Windows.Forms.Label();
			this._lblFoundationHeader = new System.Windows.Forms.Label();
			this._underlineFoundation = new System.Windows.Forms.Label();
			this._lblManufacturer = new System.Windows.Forms.Label();
			this._lblManufacturerHeader = new System.Windows.Forms.Label();
			this._panelNotes = new System.Windows.Forms.Panel();
			this._lblDisclaimer = new System.Windows.Forms.Label();
			this._labelNotes = new System.Windows.Forms.Label();
			this._lblBigDisclaimer = new System.Windows.Forms.Label();
			this._lblACVDisclaimer = new System.Windows.Forms.Label();
			this._lblACVTotalHeader = new System.Windows.Forms.Label();
			this._lblACVTotal = new System.Windows.Forms.Label();
			this._lblTotal = new System.Windows.Forms.Label();
			this._lblEstimatedReplacementCostHeader = new System.Windows.Forms.Label();
			this._underlineERC = new System.Windows.Forms.Label();
			this._lblCostBreakdownHeader = new System.Windows.Forms.Label();
			this._underlineCost = new System.Windows.Forms.Label();
			this._lblProfileInformationHeader = new System.Windows.Forms.Label();
			this._underlineProfile = new System.Windows.Forms.Label();
			this._lblAdministrativeInformationHeader = new System.Windows.Forms.Label();
			this._underlineAdmin = new System.Windows.Forms.Label();
			this._lblSquareFeet = new System.Windows.Forms.Label();
			this._lblPricingArea = new System.Windows.Forms.Label();
			this._lblDateCalculated = new System.Windows.Forms.Label();
			this._lblDateEntered = new System.Windows.Forms.Label();
			this._lblName = new System.Windows.Forms.Label();
			this._lblResultsTitle = new System.Windows.Forms.Label();
			this._lblNameHeader = new System.Windows.Forms.Label();
			this._lblPricingAreaHeader = new System.Windows.Forms.Label();
			this._lblStreetAddressHeader = new System.Windows.Forms.Label();
			this._lblDateCalculatedHeader = new System.Windows.Forms.Label();
			this._lblDateEnteredHeader = new System.Windows.Forms.Label();
			this._lblCityStateZipHeader = new System.Windows.Forms.Label();
			this._lblConfigurationHeader = new System.Windows.Forms.Label();
			this._lblBuiltInHeader = new System.Windows.Forms.Label();
			this._lblPricePerSquareFootHeader = new System.Windows.Forms.Label();
			this._lblSquareFeetHeader = new System.Windows.Forms.Label();
			this._lblStreetAddress = new System.Windows.Forms.Label();
			this._lblCityStateZip = new System.Windows.Forms.Label();
			this._lblConfiguration = new System.Windows.Forms.Label();
			this._lblBuiltIn = new System.Windows.Forms.Label();
			this._lblPricePerSquareFoot = new System.Windows.Forms.Label();
			this._lblTotalHeader = new System.Windows.Forms.Label();
			this._lblAuxiliaryStructuresMH = new System.Windows.Forms.Label();
			this._innerPanel.SuspendLayout();
			this._panelNotes.SuspendLayout();
			this.SuspendLayout();
			// 
			// _innerPanel
			// 
			this._innerPanel.Controls.Add(this._chgStatus1);
			this._innerPanel.Controls.Add(this._status);
			this._innerPanel.Controls.Add(this._doNotReport);
			this._innerPanel.Controls.Add(this._lblSlope);
			this._innerPanel.Controls.Add(this._lblSlopeHeader);
			this._innerPanel.Controls.Add(this._lblFoundationTypeHeader);
			this._innerPanel.Controls.Add(this._lblFoundationMaterialHeader);
			this._innerPanel.Controls.Add(this._lblFoundationType);
			this._innerPanel.Controls.Add(this._lblFoundationMaterial);
			this._innerPanel.Controls.Add(this._lblFoundationHeader);
			this._innerPanel.Controls.Add(this._underlineFoundation);
			this._innerPanel.Controls.Add(this._lblManufacturer);
			this._innerPanel.Controls.Add(this._lblManufacturerHeader);
			this._innerPanel.Controls.Add(this._panelNotes);
			this._innerPanel.Controls.Add(this._lblTotal);
			this._innerPanel.Controls.Add(this._lblEstimatedReplacementCostHeader);
			this._innerPanel.Controls.Add(this._underlineERC);
			this._innerPanel.Controls.Add(this._lblCostBreakdownHeader);
			this._innerPanel.Controls.Add(this._underlineCost);
			this._innerPanel.Controls.Add(this._lblProfileInformationHeader);
			this._innerPanel.Controls.Add(this._underlineProfile);
			this._innerPanel.Controls.Add(this._lblAdministrativeInformationHeader);
			this._innerPanel.Controls.Add(this._underlineAdmin);
			this._innerPanel.Controls.Add(this._lblSquareFeet);
			this._innerPanel.Controls.Add(this._lblPricingArea);
			this._innerPanel.Controls.Add(this._lblDateCalculated);
			this._innerPanel.Controls.Add(this._lblDateEntered);
			this._innerPanel.Controls.Add(this._lblName);
			this._innerPanel.Controls.Add(this._lblResultsTitle);
			this._innerPanel.Controls.Add(this._lblNameHeader);
			this._innerPanel.Controls.Add(this._lblPricingAreaHeader);
			this._innerPanel.Controls.Add(this._lblStreetAddressHeader);
			this._innerPanel.Controls.Add(this._lblDateCalculatedHeader);
			this._innerPanel.Controls.Add(this._lblDateEnteredHeader);
			this._innerPanel.Controls.Add(this._lblCityStateZipHeader);
			this._innerPanel.Controls.Add(this._lblConfigurationHeader);
			this._innerPanel.Controls.Add(this._lblBuiltInHeader);
			this._innerPanel.Controls.Add(this._lblPricePerSquareFootHeader);
			this._innerPanel.Controls.Add(this._lblSquareFeetHeader);
			this._innerPanel.Controls.Add(this._lblStreetAddress);
			this._innerPanel.Controls.Add(this._lblCityStateZip);
			this._innerPanel.Controls.Add(this._lblConfiguration);
			this._innerPanel.Controls.Add(this._lblBuiltIn);
			this._innerPanel.Controls.Add(this._lblPricePerSquareFoot);
			this._innerPanel.Controls.Add(this._lblTotalHeader);
			this._innerPanel.Location = new System.Drawing.Point(0, 0);
			this._innerPanel.Name = "_innerPanel";
			this._innerPanel.Size = new System.Drawing.Size(772, 678);
			this._innerPanel.TabIndex = 1;
			// 
			// _chgStatus1
			// 
			this._chgStatus1.Location = new System.Drawing.Point(42, 53);
			this._chgStatus1.Name = "_chgStatus1";
			this._chgStatus1.Size = new System.Drawing.Size(604, 16);
			this._chgStatus1.TabIndex = 145;
			this._chgStatus1.TabStop = true;
			this._chgStatus1.Text = "Change Status";
			this._chgStatus1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._chgStatus1_LinkClicked);
			// 
			// _status
			//
			this._status.Anchor = AnchorStyles.Top;
			this._status.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._status.ForeColor = System.Drawing.Color.Black;
			this._status.Location = new System.Drawing.Point(274, 34);
			this._status.Name = "_status";
			this._status.Size = new System.Drawing.Size(232, 16);
			this._status.TabIndex = 144;
			this._status.Text = "In Progress";
			this._status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._status.UseMnemonic = false;
			// 
			// _doNotReport
			// 
			this._doNotReport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._doNotReport.AutoSize = true;
			this._doNotReport.Location = new System.Drawing.Point(646, 33);
			this._doNotReport.Name = "_doNotReport";
			this._doNotReport.Size = new System.Drawing.Size(85, 17);
			this._doNotReport.TabIndex = 142;
			this._doNotReport.Text = "Record Only";
			this._doNotReport.UseVisualStyleBackColor = true;
			this._doNotReport.CheckedChanged += new System.EventHandler(this._doNotReport_CheckedChanged);
			// 
			// _lblSlope
			// 
			this._lblSlope.BackColor = System.Drawing.Color.Transparent;
			this._lblSlope.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblSlope.Location = new System.Drawing.Point(189, 242);
			this._lblSlope.Name = "_lblSlope";
			this._lblSlope.Size = new System.Drawing.Size(179, 16);
			this._lblSlope.TabIndex = 136;
			this._lblSlope.UseMnemonic = false;
			// 
			// _lblSlopeHeader
			// 
			this._lblSlopeHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblSlopeHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblSlopeHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblSlopeHeader.Location = new System.Drawing.Point(42, 242);
			this._lblSlopeHeader.Name = "_lblSlopeHeader";
			this._lblSlopeHeader.Size = new System.Drawing.Size(141, 16);
			this._lblSlopeHeader.TabIndex = 135;
			this._lblSlopeHeader.Text = "Property Slope:";
			// 
			// _lblFoundationTypeHeader
			// 
			this._lblFoundationTypeHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblFoundationTypeHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblFoundationTypeHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblFoundationTypeHeader.Location = new System.Drawing.Point(368, 242);
			this._lblFoundationTypeHeader.Name = "_lblFoundationTypeHeader";
			this._lblFoundationTypeHeader.Size = new System.Drawing.Size(135, 16);
			this._lblFoundationTypeHeader.TabIndex = 132;
			this._lblFoundationTypeHeader.Text = "Foundation Type:";
			// 
			// _lblFoundationMaterialHeader
			// 
			this._lblFoundationMaterialHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblFoundationMaterialHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblFoundationMaterialHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblFoundationMaterialHeader.Location = new System.Drawing.Point(368, 258);
			this._lblFoundationMaterialHeader.Name = "_lblFoundationMaterialHeader";
			this._lblFoundationMaterialHeader.Size = new System.Drawing.Size(135, 16);
			this._lblFoundationMaterialHeader.TabIndex = 131;
			this._lblFoundationMaterialHeader.Text = "Foundation Material:";
			// 
			// _lblFoundationType
			// 
			this._lblFoundationType.BackColor = System.Drawing.Color.Transparent;
			this._lblFoundationType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblFoundationType.Location = new System.Drawing.Point(509, 242);
			this._lblFoundationType.Name = "_lblFoundationType";
			this._lblFoundationType.Size = new System.Drawing.Size(208, 16);
			this._lblFoundationType.TabIndex = 133;
			this._lblFoundationType.UseMnemonic = false;
			// 
			// _lblFoundationMaterial
			// 
			this._lblFoundationMaterial.BackColor = System.Drawing.Color.Transparent;
			this._lblFoundationMaterial.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblFoundationMaterial.Location = new System.Drawing.Point(509, 258);
			this._lblFoundationMaterial.Name = "_lblFoundationMaterial";
			this._lblFoundationMaterial.Size = new System.Drawing.Size(208, 16);
			this._lblFoundationMaterial.TabIndex = 134;
			this._lblFoundationMaterial.UseMnemonic = false;
			// 
			// _lblFoundationHeader
			// 
			this._lblFoundationHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblFoundationHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblFoundationHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblFoundationHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblFoundationHeader.Location = new System.Drawing.Point(42, 222);
			this._lblFoundationHeader.Name = "_lblFoundationHeader";
			this._lblFoundationHeader.Size = new System.Drawing.Size(172, 16);
			this._lblFoundationHeader.TabIndex = 129;
			this._lblFoundationHeader.Text = "Foundation";
			// 
			// _underlineFoundation
			// 
			this._underlineFoundation.BackColor = System.Drawing.Color.Transparent;
			this._underlineFoundation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._underlineFoundation.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._underlineFoundation.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._underlineFoundation.Location = new System.Drawing.Point(42, 226);
			this._underlineFoundation.Name = "_underlineFoundation";
			this._underlineFoundation.Size = new System.Drawing.Size(689, 16);
			this._underlineFoundation.TabIndex = 130;
			this._underlineFoundation.Text = "______________________________________________________________________________________" +
				"______________________________________________";
			// 
			// _lblManufacturer
			// 
			this._lblManufacturer.BackColor = System.Drawing.Color.Transparent;
			this._lblManufacturer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblManufacturer.Location = new System.Drawing.Point(189, 170);
			this._lblManufacturer.Name = "_lblManufacturer";
			this._lblManufacturer.Size = new System.Drawing.Size(173, 16);
			this._lblManufacturer.TabIndex = 128;
			this._lblManufacturer.UseMnemonic = false;
			// 
			// _lblManufacturerHeader
			// 
			this._lblManufacturerHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblManufacturerHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblManufacturerHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblManufacturerHeader.Location = new System.Drawing.Point(42, 170);
			this._lblManufacturerHeader.Name = "_lblManufacturerHeader";
			this._lblManufacturerHeader.Size = new System.Drawing.Size(141, 16);
			this._lblManufacturerHeader.TabIndex = 127;
			this._lblManufacturerHeader.Text = "Manufacturer:";
			// 
			// _panelNotes
			// 
			this._panelNotes.Anchor = AnchorStyles.Top;
			this._panelNotes.Controls.Add(this._lblAuxiliaryStructuresMH);
			this._panelNotes.Controls.Add(this._lblDisclaimer);
			this._panelNotes.Controls.Add(this._labelNotes);
			this._panelNotes.Controls.Add(this._lblBigDisclaimer);
			this._panelNotes.Controls.Add(this._lblACVDisclaimer);
			this._panelNotes.Controls.Add(this._lblACVTotalHeader);
			this._panelNotes.Controls.Add(this._lblACVTotal);
			this._panelNotes.Location = new System.Drawing.Point(20, 430);
			this._panelNotes.Name = "_panelNotes";
			this._panelNotes.Size = new System.Drawing.Size(732, 245);
			this._panelNotes.TabIndex = 126;
			// 
			// _lblDisclaimer
			// 
			this._lblDisclaimer.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this._lblDisclaimer.BackColor = System.Drawing.Color.Transparent;
			this._lblDisclaimer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDisclaimer.Location = new System.Drawing.Point(8, 4);
			this._lblDisclaimer.Name = "_lblDisclaimer";
			this._lblDisclaimer.Size = new System.Drawing.Size(716, 16);
			this._lblDisclaimer.TabIndex = 67;
			this._lblDisclaimer.Text = "(Replacement cost includes all applicable permits, overhead, and sales tax)";
			this._lblDisclaimer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _labelNotes
			// 
			this._labelNotes.BackColor = System.Drawing.Color.Transparent;
			this._labelNotes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labelNotes.Location = new System.Drawing.Point(38, 130);
			this._labelNotes.Name = "_labelNotes";
			this._labelNotes.Size = new System.Drawing.Size(104, 16);
			this._labelNotes.TabIndex = 125;
			this._labelNotes.Text = "Notes:";
			// 
			// _lblBigDisclaimer
			// 
			this._lblBigDisclaimer.BackColor = System.Drawing.Color.Transparent;
			this._lblBigDisclaimer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblBigDisclaimer.Location = new System.Drawing.Point(38, 146);
			this._lblBigDisclaimer.Name = "_lblBigDisclaimer";
			this._lblBigDisclaimer.Size = new System.Drawing.Size(657, 93);
			this._lblBigDisclaimer.TabIndex = 68;
			this._lblBigDisclaimer.Text = resources.GetString("_lblBigDisclaimer.Text");
			this._lblBigDisclaimer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _lblACVDisclaimer
			// 
			this._lblACVDisclaimer.BackColor = System.Drawing.Color.Transparent;
			this._lblACVDisclaimer.Location = new System.Drawing.Point(56, 56);
			this._lblACVDisclaimer.Name = "_lblACVDisclaimer";
			this._lblACVDisclaimer.Size = new System.Drawing.Size(620, 16);
			this._lblACVDisclaimer.TabIndex = 143;
			this._lblACVDisclaimer.Text = "(Actual Cash Value equals replacement cost less depreciation)";
			this._lblACVDisclaimer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _lblACVTotalHeader
			// 
			this._lblACVTotalHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblACVTotalHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblACVTotalHeader.Location = new System.Drawing.Point(55, 35);
			this._lblACVTotalHeader.Name = "_lblACVTotalHeader";
			this._lblACVTotalHeader.Size = new System.Drawing.Size(236, 16);
			this._lblACVTotalHeader.TabIndex = 141;
			this._lblACVTotalHeader.Text = "Actual Cash Value:";
			// 
			// _lblACVTotal
			// 
			this._lblACVTotal.BackColor = System.Drawing.Color.Transparent;
			this._lblACVTotal.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblACVTotal.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblACVTotal.Location = new System.Drawing.Point(402, 27);
			this._lblACVTotal.Name = "_lblACVTotal";
			this._lblACVTotal.Size = new System.Drawing.Size(280, 24);
			this._lblACVTotal.TabIndex = 142;
			this._lblACVTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _lblTotal
			// 
			this._lblTotal.BackColor = System.Drawing.Color.Transparent;
			this._lblTotal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblTotal.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblTotal.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblTotal.Location = new System.Drawing.Point(415, 402);
			this._lblTotal.Name = "_lblTotal";
			this._lblTotal.Size = new System.Drawing.Size(280, 24);
			this._lblTotal.TabIndex = 121;
			this._lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _lblEstimatedReplacementCostHeader
			// 
			this._lblEstimatedReplacementCostHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblEstimatedReplacementCostHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblEstimatedReplacementCostHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblEstimatedReplacementCostHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblEstimatedReplacementCostHeader.Location = new System.Drawing.Point(42, 378);
			this._lblEstimatedReplacementCostHeader.Name = "_lblEstimatedReplacementCostHeader";
			this._lblEstimatedReplacementCostHeader.Size = new System.Drawing.Size(204, 16);
			this._lblEstimatedReplacementCostHeader.TabIndex = 11;
			this._lblEstimatedReplacementCostHeader.Text = "Estimated Replacement Cost";
			// 
			// _underlineERC
			// 
			this._underlineERC.BackColor = System.Drawing.Color.Transparent;
			this._underlineERC.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._underlineERC.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._underlineERC.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._underlineERC.Location = new System.Drawing.Point(42, 382);
			this._underlineERC.Name = "_underlineERC";
			this._underlineERC.Size = new System.Drawing.Size(689, 16);
			this._underlineERC.TabIndex = 117;
			this._underlineERC.Text = "______________________________________________________________________________________" +
				"______________________________________________";
			// 
			// _lblCostBreakdownHeader
			// 
			this._lblCostBreakdownHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblCostBreakdownHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblCostBreakdownHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblCostBreakdownHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblCostBreakdownHeader.Location = new System.Drawing.Point(42, 278);
			this._lblCostBreakdownHeader.Name = "_lblCostBreakdownHeader";
			this._lblCostBreakdownHeader.Size = new System.Drawing.Size(172, 16);
			this._lblCostBreakdownHeader.TabIndex = 9;
			this._lblCostBreakdownHeader.Text = "Cost Breakdown";
			// 
			// _underlineCost
			// 
			this._underlineCost.BackColor = System.Drawing.Color.Transparent;
			this._underlineCost.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._underlineCost.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._underlineCost.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._underlineCost.Location = new System.Drawing.Point(42, 282);
			this._underlineCost.Name = "_underlineCost";
			this._underlineCost.Size = new System.Drawing.Size(689, 16);
			this._underlineCost.TabIndex = 116;
			this._underlineCost.Text = "______________________________________________________________________________________" +
				"______________________________________________";
			// 
			// _lblProfileInformationHeader
			// 
			this._lblProfileInformationHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblProfileInformationHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblProfileInformationHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblProfileInformationHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblProfileInformationHeader.Location = new System.Drawing.Point(42, 150);
			this._lblProfileInformationHeader.Name = "_lblProfileInformationHeader";
			this._lblProfileInformationHeader.Size = new System.Drawing.Size(172, 16);
			this._lblProfileInformationHeader.TabIndex = 8;
			this._lblProfileInformationHeader.Text = "General Information";
			// 
			// _underlineProfile
			// 
			this._underlineProfile.BackColor = System.Drawing.Color.Transparent;
			this._underlineProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._underlineProfile.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._underlineProfile.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._underlineProfile.Location = new System.Drawing.Point(42, 154);
			this._underlineProfile.Name = "_underlineProfile";
			this._underlineProfile.Size = new System.Drawing.Size(689, 16);
			this._underlineProfile.TabIndex = 115;
			this._underlineProfile.Text = "______________________________________________________________________________________" +
				"______________________________________________";
			// 
			// _lblAdministrativeInformationHeader
			// 
			this._lblAdministrativeInformationHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblAdministrativeInformationHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblAdministrativeInformationHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblAdministrativeInformationHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblAdministrativeInformationHeader.Location = new System.Drawing.Point(42, 74);
			this._lblAdministrativeInformationHeader.Name = "_lblAdministrativeInformationHeader";
			this._lblAdministrativeInformationHeader.Size = new System.Drawing.Size(271, 16);
			this._lblAdministrativeInformationHeader.TabIndex = 10;
			this._lblAdministrativeInformationHeader.Text = "Owner Information";
			// 
			// _underlineAdmin
			// 
			this._underlineAdmin.BackColor = System.Drawing.Color.Transparent;
			this._underlineAdmin.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._underlineAdmin.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._underlineAdmin.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._underlineAdmin.Location = new System.Drawing.Point(42, 78);
			this._underlineAdmin.Name = "_underlineAdmin";
			this._underlineAdmin.Size = new System.Drawing.Size(689, 16);
			this._underlineAdmin.TabIndex = 114;
			this._underlineAdmin.Text = "______________________________________________________________________________________" +
				"______________________________________________";
			// 
			// _lblSquareFeet
			//  
			this._lblSquareFeet.BackColor = System.Drawing.Color.Transparent;
			this._lblSquareFeet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblSquareFeet.Location = new System.Drawing.Point(189, 186);
			this._lblSquareFeet.Name = "_lblSquareFeet";
			this._lblSquareFeet.Size = new System.Drawing.Size(173, 16);
			this._lblSquareFeet.TabIndex = 55;
			this._lblSquareFeet.UseMnemonic = false;
			// 
			// _lblPricingArea
			// 
			this._lblPricingArea.BackColor = System.Drawing.Color.Transparent;
			this._lblPricingArea.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblPricingArea.Location = new System.Drawing.Point(526, 126);
			this._lblPricingArea.Name = "_lblPricingArea";
			this._lblPricingArea.Size = new System.Drawing.Size(194, 16);
			this._lblPricingArea.TabIndex = 54;
			this._lblPricingArea.UseMnemonic = false;
			// 
			// _lblDateCalculated
			// 
			this._lblDateCalculated.BackColor = System.Drawing.Color.Transparent;
			this._lblDateCalculated.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDateCalculated.Location = new System.Drawing.Point(526, 110);
			this._lblDateCalculated.Name = "_lblDateCalculated";
			this._lblDateCalculated.Size = new System.Drawing.Size(194, 16);
			this._lblDateCalculated.TabIndex = 59;
			this._lblDateCalculated.UseMnemonic = false;
			// 
			// _lblDateEntered
			// 
			this._lblDateEntered.BackColor = System.Drawing.Color.Transparent;
			this._lblDateEntered.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDateEntered.Location = new System.Drawing.Point(526, 94);
			this._lblDateEntered.Name = "_lblDateEntered";
			this._lblDateEntered.Size = new System.Drawing.Size(194, 16);
			this._lblDateEntered.TabIndex = 58;
			this._lblDateEntered.UseMnemonic = false;
			// 
			// _lblName
			// 
			this._lblName.BackColor = System.Drawing.Color.Transparent;
			this._lblName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblName.Location = new System.Drawing.Point(168, 94);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(222, 14);
			this._lblName.TabIndex = 57;
			this._lblName.UseMnemonic = false;
			// 
			// _lblResultsTitle
			// 
			this._lblResultsTitle.Anchor = AnchorStyles.Top;
			this._lblResultsTitle.BackColor = System.Drawing.Color.Transparent;
			this._lblResultsTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblResultsTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblResultsTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblResultsTitle.Location = new System.Drawing.Point(240, 8);
			this._lblResultsTitle.Name = "_lblResultsTitle";
			this._lblResultsTitle.Size = new System.Drawing.Size(299, 24);
			this._lblResultsTitle.TabIndex = 40;
			this._lblResultsTitle.Text = "Results";
			this._lblResultsTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _lblNameHeader
			// 
			this._lblNameHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblNameHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblNameHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblNameHeader.Location = new System.Drawing.Point(42, 94);
			this._lblNameHeader.Name = "_lblNameHeader";
			this._lblNameHeader.Size = new System.Drawing.Size(120, 16);
			this._lblNameHeader.TabIndex = 36;
			this._lblNameHeader.Text = "Name:";
			// 
			// _lblPricingAreaHeader
			// 
			this._lblPricingAreaHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblPricingAreaHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblPricingAreaHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblPricingAreaHeader.Location = new System.Drawing.Point(396, 126);
			this._lblPricingAreaHeader.Name = "_lblPricingAreaHeader";
			this._lblPricingAreaHeader.Size = new System.Drawing.Size(124, 16);
			this._lblPricingAreaHeader.TabIndex = 38;
			this._lblPricingAreaHeader.Text = "Pricing Area:";
			// 
			// _lblStreetAddressHeader
			// 
			this._lblStreetAddressHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblStreetAddressHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblStreetAddressHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblStreetAddressHeader.Location = new System.Drawing.Point(42, 110);
			this._lblStreetAddressHeader.Name = "_lblStreetAddressHeader";
			this._lblStreetAddressHeader.Size = new System.Drawing.Size(120, 16);
			this._lblStreetAddressHeader.TabIndex = 37;
			this._lblStreetAddressHeader.Text = "Street Address:";
			// 
			// _lblDateCalculatedHeader
			// 
			this._lblDateCalculatedHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblDateCalculatedHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDateCalculatedHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblDateCalculatedHeader.Location = new System.Drawing.Point(396, 110);
			this._lblDateCalculatedHeader.Name = "_lblDateCalculatedHeader";
			this._lblDateCalculatedHeader.Size = new System.Drawing.Size(124, 16);
			this._lblDateCalculatedHeader.TabIndex = 33;
			this._lblDateCalculatedHeader.Text = "Date Calculated:";
			// 
			// _lblDateEnteredHeader
			// 
			this._lblDateEnteredHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblDateEnteredHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDateEnteredHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblDateEnteredHeader.Location = new System.Drawing.Point(396, 94);
			this._lblDateEnteredHeader.Name = "_lblDateEnteredHeader";
			this._lblDateEnteredHeader.Size = new System.Drawing.Size(124, 16);
			this._lblDateEnteredHeader.TabIndex = 18;
			this._lblDateEnteredHeader.Text = "Date Entered:";
			// 
			// _lblCityStateZipHeader
			// 
			this._lblCityStateZipHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblCityStateZipHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblCityStateZipHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblCityStateZipHeader.Location = new System.Drawing.Point(42, 126);
			this._lblCityStateZipHeader.Name = "_lblCityStateZipHeader";
			this._lblCityStateZipHeader.Size = new System.Drawing.Size(120, 16);
			this._lblCityStateZipHeader.TabIndex = 17;
			this._lblCityStateZipHeader.Text = "City/State/Zip:";
			// 
			// _lblConfigurationHeader
			// 
			this._lblConfigurationHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblConfigurationHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblConfigurationHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblConfigurationHeader.Location = new System.Drawing.Point(368, 170);
			this._lblConfigurationHeader.Name = "_lblConfigurationHeader";
			this._lblConfigurationHeader.Size = new System.Drawing.Size(124, 16);
			this._lblConfigurationHeader.TabIndex = 20;
			this._lblConfigurationHeader.Text = "Configuration:";
			// 
			// _lblBuiltInHeader
			// 
			this._lblBuiltInHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblBuiltInHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblBuiltInHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblBuiltInHeader.Location = new System.Drawing.Point(368, 186);
			this._lblBuiltInHeader.Name = "_lblBuiltInHeader";
			this._lblBuiltInHeader.Size = new System.Drawing.Size(124, 16);
			this._lblBuiltInHeader.TabIndex = 19;
			this._lblBuiltInHeader.Text = "Built In:";
			// 
			// _lblPricePerSquareFootHeader
			// 
			this._lblPricePerSquareFootHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblPricePerSquareFootHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblPricePerSquareFootHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblPricePerSquareFootHeader.Location = new System.Drawing.Point(42, 202);
			this._lblPricePerSquareFootHeader.Name = "_lblPricePerSquareFootHeader";
			this._lblPricePerSquareFootHeader.Size = new System.Drawing.Size(141, 16);
			this._lblPricePerSquareFootHeader.TabIndex = 14;
			this._lblPricePerSquareFootHeader.Text = "Cost per Sq. Ft.:";
			// 
			// _lblSquareFeetHeader
			// 
			this._lblSquareFeetHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblSquareFeetHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblSquareFeetHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblSquareFeetHeader.Location = new System.Drawing.Point(42, 186);
			this._lblSquareFeetHeader.Name = "_lblSquareFeetHeader";
			this._lblSquareFeetHeader.Size = new System.Drawing.Size(141, 16);
			this._lblSquareFeetHeader.TabIndex = 13;
			this._lblSquareFeetHeader.Text = "Square Feet:";
			// 
			// _lblStreetAddress
			// 
			this._lblStreetAddress.BackColor = System.Drawing.Color.Transparent;
			this._lblStreetAddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblStreetAddress.Location = new System.Drawing.Point(168, 110);
			this._lblStreetAddress.Name = "_lblStreetAddress";
			this._lblStreetAddress.Size = new System.Drawing.Size(222, 14);
			this._lblStreetAddress.TabIndex = 43;
			this._lblStreetAddress.UseMnemonic = false;
			// 
			// _lblCityStateZip
			// 
			this._lblCityStateZip.BackColor = System.Drawing.Color.Transparent;
			this._lblCityStateZip.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblCityStateZip.Location = new System.Drawing.Point(168, 126);
			this._lblCityStateZip.Name = "_lblCityStateZip";
			this._lblCityStateZip.Size = new System.Drawing.Size(222, 14);
			this._lblCityStateZip.TabIndex = 44;
			this._lblCityStateZip.UseMnemonic = false;
			// 
			// _lblConfiguration
			// 
			this._lblConfiguration.BackColor = System.Drawing.Color.Transparent;
			this._lblConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblConfiguration.Location = new System.Drawing.Point(492, 170);
			this._lblConfiguration.Name = "_lblConfiguration";
			this._lblConfiguration.Size = new System.Drawing.Size(228, 16);
			this._lblConfiguration.TabIndex = 41;
			this._lblConfiguration.UseMnemonic = false;
			// 
			// _lblBuiltIn
			// 
			this._lblBuiltIn.BackColor = System.Drawing.Color.Transparent;
			this._lblBuiltIn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblBuiltIn.Location = new System.Drawing.Point(492, 186);
			this._lblBuiltIn.Name = "_lblBuiltIn";
			this._lblBuiltIn.Size = new System.Drawing.Size(228, 16);
			this._lblBuiltIn.TabIndex = 42;
			this._lblBuiltIn.UseMnemonic = false;
			// 
			// _lblPricePerSquareFoot
			// 
			this._lblPricePerSquareFoot.BackColor = System.Drawing.Color.Transparent;
			this._lblPricePerSquareFoot.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblPricePerSquareFoot.Location = new System.Drawing.Point(189, 202);
			this._lblPricePerSquareFoot.Name = "_lblPricePerSquareFoot";
			this._lblPricePerSquareFoot.Size = new System.Drawing.Size(172, 16);
			this._lblPricePerSquareFoot.TabIndex = 45;
			this._lblPricePerSquareFoot.UseMnemonic = false;
			// 
			// _lblTotalHeader
			// 
			this._lblTotalHeader.BackColor = System.Drawing.Color.Transparent;
			this._lblTotalHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblTotalHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblTotalHeader.Location = new System.Drawing.Point(77, 410);
			this._lblTotalHeader.Name = "_lblTotalHeader";
			this._lblTotalHeader.Size = new System.Drawing.Size(236, 16);
			this._lblTotalHeader.TabIndex = 25;
			this._lblTotalHeader.Text = "Calculated Value:";
			// 
			// _lblAuxiliaryStructuresMH
			// 
			this._lblAuxiliaryStructuresMH.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblAuxiliaryStructuresMH.Location = new System.Drawing.Point(55, 91);
			this._lblAuxiliaryStructuresMH.Name = "_lblAuxiliaryStructuresMH";
			this._lblAuxiliaryStructuresMH.Size = new System.Drawing.Size(400, 23);
			this._lblAuxiliaryStructuresMH.TabIndex = 145;
			this._lblAuxiliaryStructuresMH.Text = "Auxiliary Structures Total:";
			// 
			// ResultsMH
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScroll = false;
			this.Controls.Add(this._innerPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ResultsMH";
			this.Size = new System.Drawing.Size(772, 678);
			this._innerPanel.ResumeLayout(false);
			this._innerPanel.PerformLayout();
			this._panelNotes.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// -----------------------------------
		private void AddCostBreakdownAmountLabel(double amount, int left, int index)
		{
			int top = _underlineCost.Bottom;
			Label label = new Label();
			label.BackColor = _lblName.BackColor;
			label.Font = _lblName.Font;
			label.Height = LABEL_HEIGHT;
			label.Left = left;
			// Currency is formatted with the current culture.
			label.Text = amount.ToString("c2");
			label.TextAlign = ContentAlignment.TopRight;
			// Each row is 16 pixels below the previous one, starting at the cost underline.
			// Example: row 3 starts 48 below it.
			label.Top = top + (LABEL_HEIGHT * index);
			label.Width = 160;
			label.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_innerPanel.Controls.Add(label);
			_costBreakdownControls.Add(label);
		}

		// -----------------------------------
		private void AddCostBreakdownHeaderLabel(string description, int left, int index, bool setBottomMostCostBreakdown)
		{
			int top = _underlineCost.Bottom;
			Label label = new Label();
			label.BackColor = _lblNameHeader.BackColor;
			label.Font = _lblNameHeader.Font;
			label.Height = LABEL_HEIGHT;
			label.Left = left;
			label.Text = description + ":";
			label.Top = top + (LABEL_HEIGHT * index);
			label.Width = 195;
			label.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_innerPanel.Controls.Add(label);
			_costBreakdownControls.Add(label);

			if (setBottomMostCostBreakdown)
			{
				// Records this label's bottom so the total section can be placed under the tallest
				// column.
				_bottomMostCostBreakdown = label.Bottom;
			}
		}

		// -----------------------------------
		public void ClearCostBreakdowns()
		{
			_costBreakdowns.Clear();

			foreach (Control control in _costBreakdownControls)
			{
				_innerPanel.Controls.Remove(control);
				// The dynamic labels are removed and disposed so repeated reloads don't pile up
				// controls or handles.
				control.Dispose();
			}

			_costBreakdownControls.Clear();
		}

		// -----------------------------------
		private void LayoutCostBreakdowns()
		{
			// Splits the breakdowns into two columns, the left one taking the extra item when the
			// count is odd. Example: 7 items gives 4 on the left and 3 on the right; 10 gives 5
			// and 5. With 0 items neither loop runs and _bottomMostCostBreakdown keeps the value
			// set by AdjustCostBreakdownHeights.
			int count = _costBreakdowns.Count;

			// Calculate the number of elements to put in the left column.
			// This could be an odd number so that the right column might be
			// one less than the left.
			// 10 / 2 = 5, so 5 are in left column
			// 7 / 2 = 3, so 4 will be in left column
			int leftColumn = count / 2;
			int rightColumn = leftColumn;

			if (Decimal.Remainder(count, 2) > 0)
			{
				leftColumn++;
			}

			// Don't really need 2 counters, but it helps keep track of
			// where we are in the left and right columns.
			int costBreakdownsCounter = 0;

			// Layout cost breakdowns in left column
			for (int index = 0; index < leftColumn; index++)
			{
				// A single counter walks the list across both loops, so the right column starts at
				// the first item after the left column. Example: with 7 items it starts at index
				// 4.
				CostBreakdown costBreakdown = _costBreakdowns[costBreakdownsCounter];

				bool setBottomMostCostBreakdown = false;

				// The last label should be the bottom most
				if (index == leftColumn - 1)
				{
					setBottomMostCostBreakdown = true;
				}

				AddCostBreakdownHeaderLabel(costBreakdown.description, _underlineCost.Left, index, setBottomMostCostBreakdown);
				// The amount sits 140 pixels right of the header, inside the header's 195 width.
				// It is right-aligned in a 160-wide label, so the amount column ends 300 pixels
				// from the column start.
				AddCostBreakdownAmountLabel(costBreakdown.amount, _underlineCost.Left + 140, index);

				costBreakdownsCounter++;
			}

			// Layout cost breakdowns in right column
			int rightColumnLeft = _lblConfigurationHeader.Left;
			int rightColumnAmountsLeft = rightColumnLeft + 140;

			for (int index = 0; index < rightColumn; index++)
			{
				CostBreakdown costBreakdown = _costBreakdowns[costBreakdownsCounter];
				AddCostBreakdownHeaderLabel(costBreakdown.description, rightColumnLeft, index, false);
				AddCostBreakdownAmountLabel(costBreakdown.amount, rightColumnAmountsLeft, index);
				costBreakdownsCounter++;
			}
		}

		// -----------------------------------
		private void ClearFoundationSettings()
		{
			_lblFoundationType.Text = "";
			_lblFoundationMaterial.Text = "";
		} // ClearFoundationSettings

		// -----------------------------------
		// AddFoundationType
		private void AddFoundationType(
			string desc,
			double value)
		{
			// Entries are appended, so ClearFoundationSettings must run before each reload.
			// Otherwise the previous load's text would be repeated.
			if (_lblFoundationType.Text.Length > 0)
			{
				_lblFoundationType.Text = _lblFoundationType.Text + ", ";
			}

			// The share is truncated to a whole percent before display. Example: 62.9 shows as
			// "62% ", and entries are joined with ", ".
			_lblFoundationType.Text = _lblFoundationType.Text + ((int)value).ToString() + "% " + desc;

			SizeLabelToFitText(_lblFoundationType);
		} // AddFoundationType

		// -----------------------------------
		// AddFoundationMaterial
		private void AddFoundationMaterial(
			string desc,
			double value)
		{
			if (_lblFoundationMaterial.Text.Length > 0)
			{
				_lblFoundationMaterial.Text = _lblFoundationMaterial.Text + ", ";
			}

			_lblFoundationMaterial.Text = _lblFoundationMaterial.Text + ((int)value).ToString() + "% " + desc;

			SizeLabelToFitText(_lblFoundationMaterial);
		} // AddFoundationMaterial

		// -----------------------------------
		// SizeLabelToFitText
		private void SizeLabelToFitText(
			Label label)
		{
			using (Graphics graphics = label.CreateGraphics())
			{
				int width = label.Width - LABEL_MARGIN_WIDTH;
				SizeF stringSize = graphics.MeasureString(label.Text, label.Font, width);

				// If the text wraps at the label width less the margin, the label is made double
				// height (32). Later layout steps read its Bottom, so the next rows move down.
				if (stringSize.Height > LABEL_HEIGHT)
				{
					label.Height = 32;
				}
				else
				{
					label.Height = LABEL_HEIGHT;
				}
			}
		} // SizeLabelToFitText

		// -----------------------------------
		// CreateGroupControls
		private void CreateGroupControls()
		{
			_flooringGroup = CreateGroupControl(XVRS.FLOORING);
			_interiorGroup = CreateGroupControl(XVRS.INTERIOR_FINISHES);
			_kitchensGroup = CreateGroupControl(XVRS.KITCHENS_AND_BATHROOMS);
			_exteriorGroup = CreateGroupControl(XVRS.EXTERIOR_FEATURES);
			_systemsGroup = CreateGroupControl(XVRS.SYSTEMS);
		} // CreateGroupControls

		// -----------------------------------
		private MHUpgradeResultGroupsDisplay CreateGroupControl(string title)
		{
			MHUpgradeResultGroupsDisplay groupControl = new MHUpgradeResultGroupsDisplay();
			groupControl.GroupDescription = title;
			groupControl.Left = 1;
			// Groups span almost the whole control width, with a 1-pixel inset on each side, and
			// are positioned relative to the designer labels.
			groupControl.Width = this.Width - 2;
			// Column positions are stated relative to the group's own Left, so the designer-layout
			// x values are shifted by the group's offset.
			groupControl.LeftColumnX = _lblCostBreakdownHeader.Left - groupControl.Left;
			groupControl.ColumnWidth = _lblFoundationTypeHeader.Left - _lblSlopeHeader.Left;
			groupControl.ArrangeUnderline(_underlineAdmin.Left - groupControl.Left, _underlineAdmin.Width);
			_innerPanel.Controls.Add(groupControl);

			return groupControl;
		} // CreateGroupControl

		// -----------------------------------
		private void AdjustHeights()
		{
			// Order matters here: each section's Top comes from the Bottom of the one above it.
			// The steps run owner, general, foundation, upgrades, cost breakdown, then totals.
			base.SuspendLayout();

			AdjustOwnerInfoHeight();
			AdjustGeneralInfoHeight();
			AdjustFoundationHeight();

			// Upgrade groups with no items are hidden and take no space, so the cost breakdown
			// starts just below the last visible group, or below the foundation if every group is
			// empty.
			int lastControlBottom = AdjustUpgradeSectionHeights();

			AdjustCostBreakdownHeights(lastControlBottom);
			AdjustTotalHeight();

			base.ResumeLayout(true);
		} // AdjustHeights

		// -----------------------------------
		private void AdjustTotalHeight()
		{
			// This must run after LayoutCostBreakdowns, which sets _bottomMostCostBreakdown to the
			// bottom of the last left-column row.
			_lblEstimatedReplacementCostHeader.Top = _bottomMostCostBreakdown + 8; // 8 to mimic gap from other labels

			_underlineERC.Top = _lblEstimatedReplacementCostHeader.Top + 4; // 4 is just what worked for reportPrinter layout (don't change unless you know what your doing)

			_lblTotal.Top = _underlineERC.Bottom + 4; // 4 to mimic gap from other labels
			// The header is 16 high and the total is 24, so the +8 offset sets the header's bottom
			// level with the total's bottom.
			_lblTotalHeader.Top = _lblTotal.Top + 8;

			_panelNotes.Top = _lblTotal.Bottom + 4;

			// When ACV is hidden, its three labels keep their old Top, and the auxiliary total
			// moves up to take their place below the disclaimer.
			if (ShowACV)
			{
				_lblACVTotalHeader.Top = _lblDisclaimer.Bottom + LABEL_HEIGHT;
				// The ACV total uses a 14pt font and is 24 high, so moving it up 8 puts its bottom
				// level with its 16-high header.
				_lblACVTotal.Top = _lblACVTotalHeader.Top - 8;
				_lblACVDisclaimer.Top = _lblACVTotalHeader.Bottom;
				_lblAuxiliaryStructuresMH.Top = _lblACVDisclaimer.Bottom + LABEL_HEIGHT;
			    _labelNotes.Top = _lblAuxiliaryStructuresMH.Bottom + 12;
			}
			else
			{
				_lblAuxiliaryStructuresMH.Top = _lblDisclaimer.Bottom + LABEL_HEIGHT;
			    _labelNotes.Top = _lblAuxiliaryStructuresMH.Bottom + 12;
			}
			
			_lblBigDisclaimer.Top = _labelNotes.Bottom;
			// The notes panel grows or shrinks to fit the big disclaimer. The inner panel and the
			// control then take their height from it, so the page scrolls to the real content.
			_panelNotes.Height = _lblBigDisclaimer.Bottom + 4;

			_innerPanel.Height = _panelNotes.Bottom + 1;
			this.Height = _innerPanel.Height;
		} // AdjustTotalHeight

		// -----------------------------------
		private void AdjustCostBreakdownHeights(int lastControlBottom)
		{
			_lblCostBreakdownHeader.Top = lastControlBottom + 8; //To mimic gap between controls
			_underlineCost.Top = _lblCostBreakdownHeader.Top + 4; // 4 is just what worked for reportPrinter layout (don't change unless you know what your doing)

			// Start from the underline's bottom so that an empty breakdown list still gives the
			// total section a valid anchor.
			_bottomMostCostBreakdown = _underlineCost.Bottom;

			LayoutCostBreakdowns();
		} // AdjustCostBreakdownHeights

		// -----------------------------------
		private int AdjustUpgradeSectionHeights()
		{
			int lastControlBottom = _lblFoundationMaterial.Bottom + 4;

			lastControlBottom = AdjustUpgradeGroupHeight(_flooringGroup, lastControlBottom);
			lastControlBottom = AdjustUpgradeGroupHeight(_interiorGroup, lastControlBottom);
			lastControlBottom = AdjustUpgradeGroupHeight(_kitchensGroup, lastControlBottom);
			lastControlBottom = AdjustUpgradeGroupHeight(_exteriorGroup, lastControlBottom);
			lastControlBottom = AdjustUpgradeGroupHeight(_systemsGroup, lastControlBottom);

			return lastControlBottom;
		} // AdjustUpgradeSectionHeights

		// -----------------------------------
		private int AdjustUpgradeGroupHeight(MHUpgradeResultGroupsDisplay group, int nextTop)
		{
			if (group.ItemCount > 0)
			{
				group.Visible = true;
				// Visible groups are stacked with no gap, each starting at the previous group's
				// bottom.
				group.Top = nextTop;

				return group.Bottom;
			}
			else
			{
				group.Visible = false;
				return nextTop;
			}
		} // AdjustUpgradeGroupHeight

		// -----------------------------------
		private void AdjustFoundationHeight()
		{
			_lblFoundationHeader.Top = _lblPricePerSquareFootHeader.Bottom + 8; //To mimic gap between controls
			_underlineFoundation.Top = _lblFoundationHeader.Top + 4; // 4 is just what worked for reportPrinter layout (don't change unless you know what your doing)

			_lblSlopeHeader.Top = _underlineFoundation.Bottom;
			_lblSlope.Top = _lblSlopeHeader.Top;

			_lblFoundationTypeHeader.Top = _lblSlopeHeader.Top;
			_lblFoundationType.Top = _lblFoundationTypeHeader.Top;

			// With no material, the material labels are hidden and stacked at the type row. The
			// material label takes the type label's height, so its Bottom (used by
			// AdjustUpgradeSectionHeights) matches the type row.
			if (_lblFoundationMaterial.Text.Length > 0)
			{
				_lblFoundationMaterialHeader.Top = _lblFoundationType.Bottom;
				_lblFoundationMaterial.Top = _lblFoundationMaterialHeader.Top;

				_lblFoundationMaterial.Visible = true;
				_lblFoundationMaterialHeader.Visible = true;
			}
			else
			{
				// The Bottom of _lblFoundationMaterial is still used as the base for the upgrade
				// groups even while it is hidden.
				_lblFoundationMaterial.Top = _lblFoundationTypeHeader.Top;
				_lblFoundationMaterial.Height = _lblFoundationType.Height;
				_lblFoundationMaterialHeader.Top = _lblFoundationTypeHeader.Top;

				_lblFoundationMaterial.Visible = false;
				_lblFoundationMaterialHeader.Visible = false;
			}
		} // AdjustFoundationHeight

		// -----------------------------------
		private void AdjustGeneralInfoHeight()
		{
			_lblProfileInformationHeader.Top = _lblCityStateZip.Bottom + 8; //To mimic gap between controls
			_underlineProfile.Top = _lblProfileInformationHeader.Top + 4; // 4 is just what worked for reportPrinter layout (don't change unless you know what your doing)

			_lblManufacturerHeader.Top = _underlineProfile.Bottom;
			_lblManufacturer.Top = _lblManufacturerHeader.Top;

			// A blank manufacturer collapses its row: Square Feet moves up into that slot.
			// Configuration stays anchored at the manufacturer row either way.
			if (_lblManufacturer.Text.Length > 0)
			{
				_lblManufacturer.Visible = true;
				_lblManufacturerHeader.Visible = true;
				_lblSquareFeetHeader.Top = _lblManufacturerHeader.Bottom;
			}
			else
			{
				_lblManufacturer.Visible = false;
				_lblManufacturerHeader.Visible = false;
				_lblSquareFeetHeader.Top = _lblManufacturerHeader.Top;
			}

			_lblSquareFeet.Top = _lblSquareFeetHeader.Top;
			_lblPricePerSquareFootHeader.Top = _lblSquareFeetHeader.Bottom;
			_lblPricePerSquareFoot.Top = _lblPricePerSquareFootHeader.Top;

			_lblConfigurationHeader.Top = _lblManufacturerHeader.Top;
			_lblConfiguration.Top = _lblConfigurationHeader.Top;

			_lblBuiltInHeader.Top = _lblConfigurationHeader.Bottom;
			_lblBuiltIn.Top = _lblBuiltInHeader.Top;
		} // AdjustGeneralInfoHeight

		// -----------------------------------
		private void AdjustOwnerInfoHeight()
		{
			//This values stay the same, but are needed for calculations
			_lblStreetAddressHeader.Top = _lblName.Bottom;
			_lblStreetAddress.Top = _lblStreetAddressHeader.Top;

			_lblCityStateZipHeader.Top = _lblStreetAddress.Bottom;
			_lblCityStateZip.Top = _lblCityStateZipHeader.Top;
		} // AdjustOwnerInfoHeight

		// -----------------------------------
		private bool ShowACV
		{
			get
			{
				return _showACV;
			} // get

			set
			{
				_showACV = value;
				_lblACVTotalHeader.Visible = value;
				_lblACVTotal.Visible = value;
				_lblACVDisclaimer.Visible = value;
			} // set
		} // ShowACV

		// ---------------------- overridden functions --------------------------

		// -----------------------------------
		public override void LoadData()
		{
			EstData estData = _pXVData.EstData;

			// ShowACV must be set before AdjustHeights, which reads it to lay out the notes panel.
			ShowACV = _pXVData.Settings.ManHomeUseACV;

			LoadName(estData);
			LoadAddress(estData);
			LoadDateEntered(estData);
			LoadDateCalculated(estData);
			LoadPricingArea(estData);
			LoadManufacturer();
			LoadConfiguration();
			LoadBuiltIn();
			LoadSquareFeet();

			LoadFoundationItems();
			LoadUpgradedItems();
			LoadCostBreakdownAmounts(estData);
			CalculatePricePerSquareFoot(estData);

			LoadAuxiliaryStructuresTotal();

			// AdjustHeights runs last because it measures label text and item counts filled in by
			// the loads above.
			AdjustHeights();

			//Initialize current page
			_pXVData.CurrentPage = 2;
		} // LoadData

		// -----------------------------------
		public override void ClearData()
		{
		} // ClearData

		// -----------------------------------
		public void HandleModifyACVButtonClicked()
		{
			List<ACVItemInfo> list = new List<ACVItemInfo>();
			bool depreciateMaterialsOnly = _pXVData.DepreciateMaterialsOnly;
			bool depreciateAddOnWorksheets = _pXVData.DepreciateOverheadAndProfit;
			bool mandatoryUseCondition = _pXVData.Settings.ManHomeUseCondition;
			bool mandatoryUseEffectiveAge = _pXVData.Settings.ManHomeUseEffectiveAge;
			bool mandatoryUsePercentage = _pXVData.Settings.ManHomeUsePercentageACV;
			bool mandatoryUseStraightLine = _pXVData.Settings.ManHomeUseStraightLine;
			double maximumDepreciationPercentage = _pXVData.Settings.ManHomeMaximumDepreciationPercentage;
			int yearBuilt = _pXVData.YearBuilt;
			bool isAgricultural = _pXVData.IsAgricultural;
			bool isCommercial = _pXVData.IsCommercial;
			bool isCondoBWI = _pXVData.IsCondoBWI;
			bool isResidential = _pXVData.IsResidential;

			ACVItemInfo data = new ACVItemInfo();
			data.ActualAge = _pXVData.ACVActualAge;
			if (_pXVData.ACVBasedOnAge == true)
			{
				data.ACVBasedOn = ACVType.AgeOfStructure;
			}
			else
			{
				data.ACVBasedOn = ACVType.Percentage;
			}

			double acvCond = _pXVData.ACVCondition;

			data.ACVCondition = acvCond;

			data.EffectiveAge = _pXVData.ACVEffectiveAge;
			data.IsAgricultural = isAgricultural;
			data.IsCommercial = isCommercial;
			data.IsCondoBareWallsIn = isCondoBWI;
			data.IsResidential = isResidential;
			data.IsPrimary = true;
			data.Nth = 0;
			data.Percentage = _pXVData.ACVPercentage;
			data.PurposeUse = "";
			data.UseCondition = mandatoryUseCondition;
			data.UseEffectiveAge = mandatoryUseEffectiveAge;
			data.UsePercentage = mandatoryUsePercentage;
			data.YearBuilt = yearBuilt;

			list.Add(data);

			using (ACVModule acvModule = new ACVModule())
			{
				bool thirtyPercentStopChecked = false;
				// Service and read-only access open the ACV dialog with the thirty-percent stop
				// already checked.
				if (_pXVWrit.GetAccess() == Ixrerio.Data.Access.AccessType.SERVICE ||
					_pXVWrit.GetAccess() == Ixrerio.Data.Access.AccessType.READ_ONLY)
				{
					thirtyPercentStopChecked = true;
				}
				 DialogResult result = acvModule.ShowDialog(this, list,
					ref depreciateMaterialsOnly, ref depreciateAddOnWorksheets,
					mandatoryUseStraightLine, maximumDepreciationPercentage,
					thirtyPercentStopChecked);

				if (result == DialogResult.OK)
				{
					// Update the global variables
					int listCount = list.Count;
					for (int i = 0; i < listCount; ++i)
					{
						ACVItemInfo info = list[i];

						// get the house acv values
						if (i == 0)
						{
							if (info.ACVBasedOn == ACVType.Percentage)
							{
								_pXVData.ACVBasedOnAge = false;
							}
							else
							{
								// In age-based mode, the year built from the dialog is written
								// back along with the other values.
								_pXVData.PutYearBuilt(info.YearBuilt);
								_pXVData.ACVBasedOnAge = true;
							}

							_pXVData.ACVCondition = info.ACVCondition;
							_pXVData.ACVActualAge = info.ActualAge;
							_pXVData.ACVEffectiveAge = info.EffectiveAge;
							_pXVData.ACVEffectiveAgeEdited = info.EffectiveAgeEdited;
							_pXVData.ACVPercentage = info.Percentage;
						}
					} //for

					// Set the overall depreciateACV/depreciateMaterialsOnly depreciateAddOnWorksheets settings in the EstData
					_pXVData.DepreciateMaterialsOnly = depreciateMaterialsOnly;
					_pXVData.DepreciateOverheadAndProfit = depreciateAddOnWorksheets;

					// Material and taxes are always depreciated. Non-material items are
					// depreciated only when materials-only is off.
					_pXVData.EstData.Prm.IsDepreciateMaterial = true;
					_pXVData.EstData.Prm.IsDepreciateTaxes = true;
					if (depreciateMaterialsOnly == true)
					{
						_pXVData.EstData.Prm.IsDepreciateNonMaterial = false;
					}
					else
					{
						_pXVData.EstData.Prm.IsDepreciateNonMaterial = true;
					}
					_pXVData.EstData.Prm.IsDepreciateAddOns = depreciateAddOnWorksheets;

					// ReCalculate the project
					_pXVWrit.CalculateFinalValuation();

					// Load the data again to reflect the change in values
					this.LoadData();
				} // end if
			} // using
		} // HandleModifyACVButtonClicked

		// -----------------------------------
		public override void SaveData(bool clearPicklists)
		{
		} // SaveData

		// -----------------------------------
		public override void SetFocus()
		{
			this.Focus();
		} // SetFocus

		// -----------------------------------
		public override PageErrorInfo ValidatePage()
		{
			return null;
		} // ValidatePage

		// ----------------------- loading functions ----------------------------

		// -----------------------------------
		private void LoadName(EstData estData2)
		{
			_lblName.Text = estData2.Client.Name;
		} // LoadName

		// -----------------------------------
		private void LoadAddress(EstData estData2)
		{
			Ixrerio.Data.Contact.AddressDoc addressDoc = new Ixrerio.Data.Contact.AddressDoc();
			string s = "";
			estData2.Client.Addresses.GetPrimary(out addressDoc);

			_lblStreetAddress.Text = addressDoc.Street;

			s = addressDoc.City + " ";
			s = s + addressDoc.State + ", ";
			s += addressDoc.Postal;

			_lblCityStateZip.Text = s;
		} // LoadAddress

		// -----------------------------------
		private void LoadDateEntered(EstData estData2)
		{
			XWDateTime date = estData2.Adm.DateEntered;

			_lblDateEntered.Text = date.ToShortDateString();
		} // LoadDateEntered

		// -----------------------------------
		private void LoadDateCalculated(EstData estData2)
		{
			ABSymbolTree3Doc xpertVars = estData2.Info.XpertVars;
			ABPairSet filter = XVData.GetStandardFilter();
			XWDateTime date = XVData.ReadDate(xpertVars, filter, "DATE_CALCULATED");

			_lblDateCalculated.Text = date.ToShortDateString();
		} // LoadDateCalculated

		// -----------------------------------
		private void LoadPricingArea(EstData estData2)
		{
			_lblPricingArea.Text = estData2.Prm.PriceList;
		} // LoadPricingArea

		// -----------------------------------
		private void LoadManufacturer()
		{
			string pricingDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetManufacturerDesc(), _pXVData.ProfileCode);

			// Add Other Description, if needed
			string manDesc = _pXVData.GetTagForSingleAnswerQuestionSection(_pXVData.ManufacturerQuestionSection);

			// "O" is the tag for the Other manufacturer answer. Periods are stripped from the
			// whole description, not only the final one, before the user's text is appended.
			if (manDesc == "O")
			{
				// The final period is removed from the displayed-to-the-user Other description,
				//		since we will add the user's Other description beyond it
				string newPricingDesc = pricingDesc;
				newPricingDesc = newPricingDesc.Replace(".", "");

				string extraStuff = "";

				// The " -- " separator is added only when the user typed Other text, so an empty
				// entry shows no dangling dash.
				if (_pXVData._manufacturerOther.Length > 0)
				{
					extraStuff = " -- ";
				}

				newPricingDesc = newPricingDesc + extraStuff + _pXVData._manufacturerOther;

				pricingDesc = newPricingDesc;
			}

			_lblManufacturer.Text = pricingDesc;
		} // LoadManufacturer

		// -----------------------------------
		private void LoadConfiguration()
		{
			string configurationTag = _pXVData.GetTagForSingleAnswerQuestionSection(_pXVData.ConfigQuestionSection);

			Questions questions = _pXVData.GetQuestions(0);

			ABPairSet filter = new ABPairSet();

			int counter = questions.Count;

			_pXVData.CreateSectionFilter(filter, 0);

			for (int index = 0; index < counter; index++)
			{
				string tag = questions[index].Tag;
				string desc = questions[index].Desc;

				// If no question matches the tag, the label keeps its previous text. Every match
				// overwrites it, so the last matching question wins.
				if (tag == configurationTag)
				{
					_lblConfiguration.Text = _pXVWrit.Translator.IHEldaVioRealToDisp(desc, _pXVWrit.ProfileCode);
				}
			}
		} // LoadConfiguration

		// -----------------------------------
		private void LoadBuiltIn()
		{
			_lblBuiltIn.Text = _pXVData.YearBuilt.ToString();
		} // LoadBuiltIn

		// -----------------------------------
		private void LoadSquareFeet()
		{
			_lblSquareFeet.Text = _pXVData.UserDefinedTotalSF.ToString("N0");
		} // LoadSquareFeet

		// -----------------------------------
		private void LoadFoundationItems()
		{
			// The foundation labels are cleared first because the Add methods append. LoadData
			// runs again after each ACV change.
			ClearFoundationSettings();

			LoadFoundationTypes();
			LoadFoundationMaterials();
			LoadFoundationSlope();
		} // LoadFoundationItems

		// -----------------------------------
		private void LoadFoundationTypes()
		{
			Questions questions = _pXVData.GetQuestions(1);

			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();

			int counter = questions.Count;

			_pXVData.CreateSectionFilter(filter, 1);

			for (int index = 0; index < counter; index++)
			{
				double value = 0.0;

				string tag = questions[index].Tag;
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[index].Desc, _pXVWrit.ProfileCode);

				ABPair pair = new ABPair(tag, 0);
				xpertVars.GetAnswer(filter, pair);
				value = pair.Answer.GetDouble();

				if (value > 0.0)
				{
					AddFoundationType(desc, value);
				}
			} // for index
		} // LoadFoundationTypes

		// -----------------------------------
		private void LoadFoundationMaterials()
		{
			Questions questions = _pXVData.GetQuestions(2);

			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();

			int counter = questions.Count;

			_pXVData.CreateSectionFilter(filter, 2);

			for (int index = 0; index < counter; index++)
			{
				double value = 0.0;

				string tag = questions[index].Tag;
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[index].Desc, _pXVWrit.ProfileCode);

				ABPair pair = new ABPair(tag, 0);
				xpertVars.GetAnswer(filter, pair);
				value = pair.Answer.GetDouble();

				if (value > 0.0)
				{
					AddFoundationMaterial(desc, value);
				}
			} // for index
		} // LoadFoundationMaterials

		// -----------------------------------
		private void LoadFoundationSlope()
		{
			string slopeTag = _pXVData.GetSlope();

			Questions foundationQuestions = _pXVData.GetQuestions(3);

			ABPairSet filter = new ABPairSet();

			int counter = foundationQuestions.Count;

			_pXVData.CreateSectionFilter(filter, 3);

			for (int index = 0; index < counter; index++)
			{
				string tag = foundationQuestions[index].Tag;
				string desc = foundationQuestions[index].Desc;

				if (tag == slopeTag)
				{
					_lblSlope.Text = _pXVWrit.Translator.IHEldaVioRealToDisp(desc, _pXVWrit.ProfileCode);
				}
			}
		} // LoadFoundationSlope

		// -----------------------------------
		private void LoadUpgradedItems()
		{
			LoadItemUpgrades(4, _flooringGroup);
			LoadItemUpgrades(5, _interiorGroup);
			LoadItemUpgrades(6, _kitchensGroup);
			LoadItemUpgrades(7, _exteriorGroup);
			LoadItemUpgrades(8, _systemsGroup);

			// _maxWidth is only ever raised and never reset, so the shared column width can grow
			// across reloads but never shrink.
			SetMaxWidth(_flooringGroup);
			SetMaxWidth(_interiorGroup);
			SetMaxWidth(_kitchensGroup);
			SetMaxWidth(_exteriorGroup);
			SetMaxWidth(_systemsGroup);

			// All five groups get the same column width so their items line up in one grid.
			_flooringGroup.ColumnWidth = _maxWidth;
			_interiorGroup.ColumnWidth = _maxWidth;
			_kitchensGroup.ColumnWidth = _maxWidth;
			_exteriorGroup.ColumnWidth = _maxWidth;
			_systemsGroup.ColumnWidth = _maxWidth;
		} // LoadUpgradedItems

		// -----------------------------------
		private void SetMaxWidth(MHUpgradeResultGroupsDisplay group)
		{
			List<string> descriptions = group.ItemDescriptions;
			foreach (string s in descriptions)
			{
				int width = System.Windows.Forms.TextRenderer.MeasureText(s, _lblSlopeHeader.Font).Width;
				if (width > _maxWidth)
				{
					_maxWidth = width;
				}
			}
		} // SetMaxWidth

		// -----------------------------------
		private void LoadItemUpgrades(int questionSectionID, MHUpgradeResultGroupsDisplay groupControl)
		{
			List<string> itemDescriptions = new List<string>();

			Questions questions = _pXVData.GetQuestions(questionSectionID);

			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();

			int counter = questions.Count;

			_pXVData.CreateSectionFilter(filter, questionSectionID);

			for (int index = 0; index < counter; index++)
			{
				string tag = questions[index].Tag;
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[index].Desc, _pXVWrit.ProfileCode);

				ABPair pair = new ABPair(tag, 0);
				xpertVars.GetAnswer(filter, pair);

				// Any positive answer counts as selected; zero or a missing answer leaves the item
				// out.
				if (pair.Answer.GetInt() > 0)
				{
					itemDescriptions.Add(desc);
				}
			}

			groupControl.SetDisplayItems(itemDescriptions);
		} // LoadItemUpgrades

		// -----------------------------------
		private void LoadCostBreakdownAmounts(EstData estData)
		{
			ClearCostBreakdowns();

			Questions breakdown = _pXVData.GetSubtotalGrpDescArray();
			int counter = breakdown.Count;

			for (int counter2 = 0; counter2 < counter; counter2++)
			{
				string tag = breakdown[counter2].Tag;
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(breakdown[counter2].Desc, _pXVWrit.ProfileCode);
				double amount = _pXVData.GetCostBreakdown(tag);

				// Zero and negative amounts are left out of the breakdown entirely.
				if (amount > 0.0)
				{
					XV.UI.Residential.Results.AddCostBreakdown(tag, desc, amount, ref _costBreakdowns);
				}
			} // end for counter2
		} // LoadCostBreakdownAmounts

		// -----------------------------------
		private void LoadAuxiliaryStructuresTotal()
		{
			XVDoc newXVDoc = _pXVData.NewXVDoc;
			var auxStructsDoc = newXVDoc.AuxiliaryStructures;

			Ixrerio.Data.ProjDoc.XVAuxiliaryStructureDoc outDoc;
			double total = 0.0;
			// GetFirst/GetNext iterate the auxiliary structures; with none, the total shows as
			// zero.
			if (auxStructsDoc.GetFirst(out outDoc))
			{
				do
				{
					total += outDoc.Total;
				}
				while (auxStructsDoc.GetNext(ref outDoc));
			}

			_lblAuxiliaryStructuresMH.Text = Ixrerio.Data.XVRes.XVRS.AUXILIARY_STRUCTURES_TOTALCOLON + " " + total.ToString("C");
		} // LoadAuxiliaryStructuresTotal

		// -----------------------------------
		private void CalculatePricePerSquareFoot(EstData estData)
		{
			double pricePerSquareFoot;

			double value = _pXVData.FinalValuation;
			int sf = _pXVData.UserDefinedTotalSF;
			// A zero or negative square footage shows $0.00 per square foot instead of dividing by
			// zero. Example: 84,000 over 1,200 sq ft gives $70.00.
			pricePerSquareFoot = (sf > 0) ? value / sf : 0.0;

			_lblPricePerSquareFoot.Text = pricePerSquareFoot.ToString("c2");
			_lblTotal.Text = value.ToString("c2");

			double valueACV = _pXVData.FinalACVValuation;
			_lblACVTotal.Text = valueACV.ToString("c2");
		} // CalculatePricePerSquareFoot

		// -----------------------------------
		public void HandlePrintButtonClicked()
		{
			// The estimate is recalculated and written back before printing, so the report
			// reflects the current answers and not stale stored totals.
			_pXVWrit.Recalculate();
			_pXVData.WriteSubTotalDescriptions();

			_pXVData.WriteToEstData();

			Core.Interface.ITables.IReportTemplate reportTemplate = _pXVData.Xm8Tables.Core.ReportTemplate;

            reportTemplate.Profile = _pXVData.ProfileCode;

#if false // PrintForm (the report print dialog) is out in 093 (Compile Remove there); 093's WPF PrintFormView prints instead (074's XVWriter.ShowPrintForm).
            using (Ixrerio.UI.Print.PrintForm form = new Ixrerio.UI.Print.PrintForm())
			{
				form.Initialize(_pXVData.EstData, reportTemplate) ;
                form.ShowDialog(_pXVWrit);
			}
#else
            _pXVWrit.ShowPrintForm(_pXVData.EstData);
#endif
		} // HandlePrintButtonClicked

		// -----------------------------------
		private void _doNotReport_CheckedChanged(object sender, EventArgs e)
		{
			// The checkbox writes straight through to the project info, with no separate save
			// step.
			_pXVWrit.GetEDPL().ED.Info.DoNotReport = _doNotReport.Checked;
		} // _doNotReport_CheckedChanged

		// -----------------------------------
		private void _chgStatus1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
            ProjectStatus prevStatus = _pXVWrit.GetEDPL().ED.Info.Status;
            bool bStatusChanged = _pXVWrit.ChangeStatus();

            // The status text is refreshed only when leaving In Transit succeeds; other changes
            // keep the current display.
            if (  prevStatus == ProjectStatus.Completed 
               && bStatusChanged
               )
            {
                RefreshStatus();
            }
		} // _chgStatus1_LinkClicked
	} // class ResultsMH
} // ns XV.UI.ManufacturedHome
