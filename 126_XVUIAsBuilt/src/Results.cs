using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;
using XV.UI.AsBuilt;

namespace XV.UI.AsBuilt
{
    /// <summary>
    /// Results page of the as-built estimate. It shows owner details, pricing area and dates, the
    /// original-versus-replacement cost breakdown, totals, upgrade-only cost and notes. The layout
    /// below the breakdown is recomputed whenever the breakdown grid changes size.
    /// </summary>
    public class Results : XVWriterChild
    {
        /// <summary>
        /// Offset added to a section header's Top to place its underline label, so the underscores
        /// sit just under the header text.
        /// </summary>
        private const int LINE_RIGHT_ADJUSTMENT = 4;
        private const int LINE_LEFT_ADJUSTMENT = 2;
        /// <summary>
        /// Minimum gap in pixels kept to the right of the underlines and of the breakdown grid when
        /// sizing the inner panel.
        /// </summary>
        private const int MIN_RIGHT_MARGIN = 60;

        private ABResultItemsDisplay _costBreakdownDisplay;
        private Panel _innerPanel;
        private Label _lblResultsTitle;
        private Label _lblAdministrativeInformationHeader;
        private Label _lblEstimatedReplacementCostHeader;
        private Label _lblPurposeHeader;
        private Label _lblProfileInformationHeader;
        private Label _lblCostBreakdownHeader;
        private Label _lblBigDisclaimer;
        private Label _lblTotalHeader;
        private Label _lblDisclaimer;
        private Label _lblName;
        private Label _lblStreetAddress;
        private Label _lblCityStateZip;
        private Label _lblPricingArea;
        private Label _lblDateEntered;
        private Label _lblDateCalculated;
        private Label _lblConfiguration;
        private Label _lblBuiltIn;
        private Label _lblPurpose;
        private Label _lblSquareFeetHeader;
        private Label _lblSquareFeet;
        private Label _lblNameHeader;
        private Label _lblStreetAddressHeader;
        private Label _lblCityStateZipHeader;
        private Label _lblPricingAreaHeader;
        private Label _lblDateEnteredHeader;
        private Label _lblDateCalculatedHeader;
        private Label _lblConfigurationHeader;
        private Label _lblBuiltInHeader;
        private Label _underlineAdmin;
        private Label _underlineProfile;
        private Label _underlineCost;
        private Label _underlineERC;
        private System.ComponentModel.Container components = null;
        private XVDataAB _pXVData;
        private XVWriterAB _pXVWrit;
        private Label _labelNoReplacementDisclaimer;
        private Label _labelNewAdditionDisclaimer;
        private Label _labelNegativeReplCostDisclaimer;
        private Label _lblOrigTotal;
        private Label _lblReplTotal;
        private Label _lblUpgradeCostsOnly;
        private Label _lblUpgradeCostOnlyDescription;
        private Label _lblUpgradeCostTotal;
        private Panel _panelNotes;
        private CheckBox _doNotReport;
        private LinkLabel _chgStatus1;
        private System.Windows.Forms.Label _status;
        private System.Windows.Forms.Label _labelNotes;

        public Results()
        {
            // Double buffering with user paint avoids flicker when the panel border is repainted
            // during resizes.
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();

            // Runs after InitializeComponent because it rewrites the texts of controls that must
            // already exist.
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Must be called before LoadData or RefreshStatus, because both use the data and writer
        /// objects stored here.
        /// </summary>
        public void Initialize(XVDataAB xvData, XVWriterAB xvWrit)
        {
            _type = (int)XVWriter.NavigatorTabID.Results;

            _pXVData = xvData;
            _pXVWrit = xvWrit;

            // The breakdown grid is created here, not in the designer, because it needs the
            // writer. It is placed directly under the Cost Breakdown underline and takes the
            // underline's width.
            _costBreakdownDisplay = new ABResultItemsDisplay();
            _costBreakdownDisplay.Initialize(xvWrit);
            _costBreakdownDisplay.Top = _underlineCost.Bottom;
            _costBreakdownDisplay.Left = _underlineCost.Left;
            _costBreakdownDisplay.Width = _underlineCost.Width;
            // Every later change in the grid's size reflows the totals and notes below it and
            // widens the panel.
            _costBreakdownDisplay.SizeChanged += new EventHandler(_costBreakdownDisplay_SizeChanged);
            _innerPanel.Controls.Add(_costBreakdownDisplay);

            _innerPanel.Size = this.Size;
            _innerPanel.BackColor = Color.White;
            _innerPanel.Paint += new PaintEventHandler(_innerPanel_Paint);

            SizeChanged += new EventHandler(Results_SizeChanged);

            // The Record Only box is shown only when that feature is available. When it is shown,
            // it starts from the value already stored in the project info.
            if (_pXVWrit.GetEDPL().ED.Xm8State.IsAvailable(AvailableEnum.NOT_REPORTED) == false)
            {
                _doNotReport.Hide(); 
            }
            else
            {
                _doNotReport.Show();
                _doNotReport.Checked = _pXVWrit.GetEDPL().ED.Info.DoNotReport;
            }

            RefreshStatus();
        }

        /// <summary>
        /// Recomputes the status text, the Record Only enabled state and the change-status link
        /// from the current project info. Call it again after anything changes the status.
        /// </summary>
        public void RefreshStatus()
        {
            EDPL edpl = _pXVWrit.GetEDPL();
            EstData ed = edpl.ED;
            ProjInfoDoc info = ed.Info;
            bool isROnly = ed.IsReadOnly();

            // These statuses, or a set progress lock, count as the corrections state, in which
            // Record Only cannot be edited.
            bool isAscendCorr = ed.Info.Status == ProjectStatus.Completed ||
                                ed.Info.Status == ProjectStatus.PROJECT_CORRECTIONS ||
                                ed.Info.Status == ProjectStatus.PROJECT_CORRECTION_EMAILED ||
                                ed.Info.Status == ProjectStatus.PROJECT_CORRECTIONS_GENERATED ||
                                ed.Info.Status == ProjectStatus.PROJECT_CORRECTIONS_CLOSED ||
                                ed.Info.ProgressLock;

            bool isCorrectionsState = isAscendCorr;
            // The box is locked only when the project has corrections and the box is unchecked. A
            // box that is already checked stays editable, so it can still be cleared.
            bool enableDontReport = ((info.CorrectedCnt > 0) && !_doNotReport.Checked) ? false : true;
            _doNotReport.Enabled = ((isCorrectionsState == false) && (isROnly == false) && (enableDontReport == true));

            bool isAssigned = info.IsAsgn;
            bool isQRAssigned = info.IsQRAsgn;
            // This assignment code also counts as field-assigned when the status text is built.
            bool isFieldAssigned = info.IsFieldAsgn || (info.AsgnCode == "XCORESTX");
            bool isCollab = info.Collaborate;
            bool isLocked = info.ProgressLock;

            _status.Text = ProjInfoDoc.ProjectStatusString(info.Status, isAssigned, isFieldAssigned, isQRAssigned, isCollab, isLocked);

            if (isROnly == false)
            {
                // The link offers the opposite state. From a corrections state it offers In
                // Progress; from any other state it offers the progress-end status.
                _chgStatus1.Text = RS.CHANGE_VAL_STATUS(ProjInfoDoc.ProjectStatusString(isCorrectionsState ? ProjectStatus.InProgress : ProjectStatus.Completed,
                                                                                      isAssigned,
                                                                                      isFieldAssigned,
                                                                                      isQRAssigned,
                                                                                      isCollab,
                                                                                      isLocked));
                _chgStatus1.Visible = true;
            }
            else
            {
                _chgStatus1.Text = "";
                // In a read-only project the link is hidden and tagged read-only, so it offers no
                // status change.
                _chgStatus1.Tag = ProjectStatus.READ_ONLY;
                _chgStatus1.Visible = false;
            }
        }

        private void _innerPanel_Paint(object sender, PaintEventArgs e)
        {
            XVWriterChild.PaintBorderOn(_innerPanel, e);
        }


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

		#region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Results));
            this._innerPanel = new System.Windows.Forms.Panel();
            this._chgStatus1 = new System.Windows.Forms.LinkLabel();
            this._status = new System.Windows.Forms.Label();
            this._doNotReport = new System.Windows.Forms.CheckBox();
            this._panelNotes = new System.Windows.Forms.Panel();
            this._lblDisclaimer = new System.Windows.Forms.Label();
            this._labelNotes = new System.Windows.Forms.Label();
            this._lblBigDisclaimer = new System.Windows.Forms.Label();
            this._labelNegativeReplCostDisclaimer = new System.Windows.Forms.Label();
            this._labelNewAdditionDisclaimer = new System.Windows.Forms.Label();
            this._labelNoReplacementDisclaimer = new System.Windows.Forms.Label();
            this._lblUpgradeCostTotal = new System.Windows.Forms.Label();
            this._lblUpgradeCostOnlyDescription = new System.Windows.Forms.Label();
            this._lblUpgradeCostsOnly = new System.Windows.Forms.Label();
            this._lblReplTotal = new System.Windows.Forms.Label();
            this._lblEstimatedReplacementCostHeader = new System.Windows.Forms.Label();
            this._underlineERC = new System.Windows.Forms.Label();
            this._lblCostBreakdownHeader = new System.Windows.Forms.Label();
            this._underlineCost = new System.Windows.Forms.Label();
            this._lblProfileInformationHeader = new System.Windows.Forms.Label();
            this._underlineProfile = new System.Windows.Forms.Label();
            this._lblAdministrativeInformationHeader = new System.Windows.Forms.Label();
            this._underlineAdmin = new System.Windows.Forms.Label();
            this._lblOrigTotal = new System.Windows.Forms.Label();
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
            this._lblPurposeHeader = new System.Windows.Forms.Label();
            this._lblSquareFeetHeader = new System.Windows.Forms.Label();
            this._lblStreetAddress = new System.Windows.Forms.Label();
            this._lblCityStateZip = new System.Windows.Forms.Label();
            this._lblConfiguration = new System.Windows.Forms.Label();
            this._lblBuiltIn = new System.Windows.Forms.Label();
            this._lblPurpose = new System.Windows.Forms.Label();
            this._lblTotalHeader = new System.Windows.Forms.Label();
            this._innerPanel.SuspendLayout();
            this._panelNotes.SuspendLayout();
            this.SuspendLayout();
            // 
            // _innerPanel
            // 
            this._innerPanel.Controls.Add(this._chgStatus1);
            this._innerPanel.Controls.Add(this._status);
            this._innerPanel.Controls.Add(this._doNotReport);
            this._innerPanel.Controls.Add(this._panelNotes);
            this._innerPanel.Controls.Add(this._lblUpgradeCostTotal);
            this._innerPanel.Controls.Add(this._lblUpgradeCostOnlyDescription);
            this._innerPanel.Controls.Add(this._lblUpgradeCostsOnly);
            this._innerPanel.Controls.Add(this._lblReplTotal);
            this._innerPanel.Controls.Add(this._lblEstimatedReplacementCostHeader);
            this._innerPanel.Controls.Add(this._underlineERC);
            this._innerPanel.Controls.Add(this._lblCostBreakdownHeader);
            this._innerPanel.Controls.Add(this._underlineCost);
            this._innerPanel.Controls.Add(this._lblProfileInformationHeader);
            this._innerPanel.Controls.Add(this._underlineProfile);
            this._innerPanel.Controls.Add(this._lblAdministrativeInformationHeader);
            this._innerPanel.Controls.Add(this._underlineAdmin);
            this._innerPanel.Controls.Add(this._lblOrigTotal);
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
            this._innerPanel.Controls.Add(this._lblPurposeHeader);
            this._innerPanel.Controls.Add(this._lblSquareFeetHeader);
            this._innerPanel.Controls.Add(this._lblStreetAddress);
            this._innerPanel.Controls.Add(this._lblCityStateZip);
            this._innerPanel.Controls.Add(this._lblConfiguration);
            this._innerPanel.Controls.Add(this._lblBuiltIn);
            this._innerPanel.Controls.Add(this._lblPurpose);
            this._innerPanel.Controls.Add(this._lblTotalHeader);
            this._innerPanel.Location = new System.Drawing.Point(0, 0);
            this._innerPanel.Name = "_innerPanel";
            this._innerPanel.Size = new System.Drawing.Size(713, 706);
            this._innerPanel.TabIndex = 0;
            // 
            // _chgStatus1
            // 
            this._chgStatus1.Location = new System.Drawing.Point(21, 57);
            this._chgStatus1.Name = "_chgStatus1";
            this._chgStatus1.Size = new System.Drawing.Size(604, 16);
            this._chgStatus1.TabIndex = 145;
            this._chgStatus1.TabStop = true;
            this._chgStatus1.Text = "Change Status";
            this._chgStatus1.Click += new System.EventHandler(this._chgStatus1_Click);
            // 
            // _status
            // 
            this._status.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._status.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._status.ForeColor = System.Drawing.Color.Black;
            this._status.Location = new System.Drawing.Point(244, 39);
            this._status.Name = "_status";
            this._status.Size = new System.Drawing.Size(232, 16);
            this._status.TabIndex = 144;
            this._status.Text = "In Progress";
            this._status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this._status.UseMnemonic = false;
            // 
            // _doNotReport
            // 
            this._doNotReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._doNotReport.AutoSize = true;
            this._doNotReport.Location = new System.Drawing.Point(607, 39);
            this._doNotReport.Name = "_doNotReport";
            this._doNotReport.Size = new System.Drawing.Size(85, 17);
            this._doNotReport.TabIndex = 143;
            this._doNotReport.Text = "Record Only";
            this._doNotReport.UseVisualStyleBackColor = true;
            this._doNotReport.CheckedChanged += new System.EventHandler(this._doNotReport_CheckedChanged);
            // 
            // _panelNotes
            // 
            this._panelNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._panelNotes.Controls.Add(this._lblDisclaimer);
            this._panelNotes.Controls.Add(this._labelNotes);
            this._panelNotes.Controls.Add(this._lblBigDisclaimer);
            this._panelNotes.Controls.Add(this._labelNegativeReplCostDisclaimer);
            this._panelNotes.Controls.Add(this._labelNewAdditionDisclaimer);
            this._panelNotes.Controls.Add(this._labelNoReplacementDisclaimer);
            this._panelNotes.Location = new System.Drawing.Point(1, 486);
            this._panelNotes.Name = "_panelNotes";
            this._panelNotes.Size = new System.Drawing.Size(710, 216);
            this._panelNotes.TabIndex = 126;
            // 
            // _lblDisclaimer
            // 
            this._lblDisclaimer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lblDisclaimer.BackColor = System.Drawing.Color.Transparent;
            this._lblDisclaimer.Location = new System.Drawing.Point(12, 4);
            this._lblDisclaimer.Name = "_lblDisclaimer";
            this._lblDisclaimer.Size = new System.Drawing.Size(687, 28);
            this._lblDisclaimer.TabIndex = 67;
            this._lblDisclaimer.Text = "(The totals for Original, Replacement, and Upgrade costs are inclusive of all app" +
                "licable permits, fees, overhead, profit and sales tax)";
            this._lblDisclaimer.TextAlign = ContentAlignment.TopCenter;
            // 
            // _labelNotes
            // 
            this._labelNotes.BackColor = System.Drawing.Color.Transparent;
            this._labelNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._labelNotes.Location = new System.Drawing.Point(24, 32);
            this._labelNotes.Name = "_labelNotes";
            this._labelNotes.Size = new System.Drawing.Size(67, 16);
            this._labelNotes.TabIndex = 125;
            this._labelNotes.Text = "Notes:";
            //
            // _lblBigDisclaimer
            //
            this._lblBigDisclaimer.BackColor = System.Drawing.Color.Transparent;
            this._lblBigDisclaimer.Location = new System.Drawing.Point(20, 131);
            this._lblBigDisclaimer.Name = "_lblBigDisclaimer";
            this._lblBigDisclaimer.Size = new System.Drawing.Size(671, 78);
            this._lblBigDisclaimer.TabIndex = 68;
            this._lblBigDisclaimer.Text = resources.GetString("_lblBigDisclaimer.Text");
            this._lblBigDisclaimer.TextAlign = ContentAlignment.TopCenter;
            //
            // _labelNegativeReplCostDisclaimer
            //
            this._labelNegativeReplCostDisclaimer.BackColor = System.Drawing.Color.Transparent;
            this._labelNegativeReplCostDisclaimer.Location = new System.Drawing.Point(7, 104);
            this._labelNegativeReplCostDisclaimer.Name = "_labelNegativeReplCostDisclaimer";
            this._labelNegativeReplCostDisclaimer.Size = new System.Drawing.Size(696, 26);
            this._labelNegativeReplCostDisclaimer.TabIndex = 120;
            this._labelNegativeReplCostDisclaimer.Text = "** Indicates that the replacement item cost is lower than original item.  The diff" +
                "erence is not included in the \"upgrade costs only\" total";
            //
            // _labelNewAdditionDisclaimer
            //
            this._labelNewAdditionDisclaimer.BackColor = System.Drawing.Color.Transparent;
            this._labelNewAdditionDisclaimer.Location = new System.Drawing.Point(26, 56);
            this._labelNewAdditionDisclaimer.Name = "_labelNewAdditionDisclaimer";
            this._labelNewAdditionDisclaimer.Size = new System.Drawing.Size(659, 16);
            this._labelNewAdditionDisclaimer.TabIndex = 119;
            this._labelNewAdditionDisclaimer.Text = "*new addition* - Indicates that this item did not exist in the unit previously an" +
                "d was newly added by the current owner";
            //
            // _labelNoReplacementDisclaimer
            //
            this._labelNoReplacementDisclaimer.BackColor = System.Drawing.Color.Transparent;
            this._labelNoReplacementDisclaimer.Location = new System.Drawing.Point(28, 80);
            this._labelNoReplacementDisclaimer.Name = "_labelNoReplacementDisclaimer";
            this._labelNoReplacementDisclaimer.Size = new System.Drawing.Size(655, 16);
            this._labelNoReplacementDisclaimer.TabIndex = 118;
            this._labelNoReplacementDisclaimer.Text = "*no replacement* - Indicates that this item did exist in the unit previously but" +
                " was not replaced by the current owner";
            // 
            // _lblUpgradeCostTotal
            // 
            this._lblUpgradeCostTotal.BackColor = System.Drawing.Color.White;
            this._lblUpgradeCostTotal.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblUpgradeCostTotal.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._lblUpgradeCostTotal.Location = new System.Drawing.Point(504, 428);
            this._lblUpgradeCostTotal.Name = "_lblUpgradeCostTotal";
            this._lblUpgradeCostTotal.Size = new System.Drawing.Size(176, 24);
            this._lblUpgradeCostTotal.TabIndex = 124;
            this._lblUpgradeCostTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblUpgradeCostOnlyDescription
            // 
            this._lblUpgradeCostOnlyDescription.BackColor = System.Drawing.Color.White;
            this._lblUpgradeCostOnlyDescription.Location = new System.Drawing.Point(22, 452);
            this._lblUpgradeCostOnlyDescription.Name = "_lblUpgradeCostOnlyDescription";
            this._lblUpgradeCostOnlyDescription.Size = new System.Drawing.Size(508, 16);
            this._lblUpgradeCostOnlyDescription.TabIndex = 123;
            this._lblUpgradeCostOnlyDescription.Text = "(Increase in value from original to replacement items)";
            //
            // _lblUpgradeCostsOnly
            //
            this._lblUpgradeCostsOnly.BackColor = System.Drawing.Color.White;
            this._lblUpgradeCostsOnly.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblUpgradeCostsOnly.Location = new System.Drawing.Point(22, 436);
            this._lblUpgradeCostsOnly.Name = "_lblUpgradeCostsOnly";
            this._lblUpgradeCostsOnly.Size = new System.Drawing.Size(258, 16);
            this._lblUpgradeCostsOnly.TabIndex = 122;
            this._lblUpgradeCostsOnly.Text = "Upgrade Costs only";
            // 
            // _lblReplTotal
            // 
            this._lblReplTotal.BackColor = System.Drawing.Color.White;
            this._lblReplTotal.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblReplTotal.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._lblReplTotal.Location = new System.Drawing.Point(504, 404);
            this._lblReplTotal.Name = "_lblReplTotal";
            this._lblReplTotal.Size = new System.Drawing.Size(176, 24);
            this._lblReplTotal.TabIndex = 121;
            this._lblReplTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblEstimatedReplacementCostHeader
            // 
            this._lblEstimatedReplacementCostHeader.BackColor = System.Drawing.Color.Transparent;
            this._lblEstimatedReplacementCostHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblEstimatedReplacementCostHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._lblEstimatedReplacementCostHeader.Location = new System.Drawing.Point(18, 380);
            this._lblEstimatedReplacementCostHeader.Name = "_lblEstimatedReplacementCostHeader";
            this._lblEstimatedReplacementCostHeader.Size = new System.Drawing.Size(192, 16);
            this._lblEstimatedReplacementCostHeader.TabIndex = 11;
            this._lblEstimatedReplacementCostHeader.Text = "Estimated Replacement Cost";
            // 
            // _underlineERC
            // 
            this._underlineERC.BackColor = System.Drawing.Color.Transparent;
            this._underlineERC.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._underlineERC.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._underlineERC.Location = new System.Drawing.Point(18, 384);
            this._underlineERC.Name = "_underlineERC";
            this._underlineERC.Size = new System.Drawing.Size(676, 16);
            this._underlineERC.TabIndex = 117;
            this._underlineERC.Text = "______________________________________________________________________________________________________________________________________________________________________________________";
            // 
            // _lblCostBreakdownHeader
            // 
            this._lblCostBreakdownHeader.AutoSize = true;
            this._lblCostBreakdownHeader.BackColor = System.Drawing.Color.Transparent;
            this._lblCostBreakdownHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblCostBreakdownHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._lblCostBreakdownHeader.Location = new System.Drawing.Point(18, 220);
            this._lblCostBreakdownHeader.Name = "_lblCostBreakdownHeader";
            this._lblCostBreakdownHeader.Size = new System.Drawing.Size(98, 13);
            this._lblCostBreakdownHeader.TabIndex = 9;
            this._lblCostBreakdownHeader.Text = "Cost Breakdown";
            // 
            // _underlineCost
            // 
            this._underlineCost.BackColor = System.Drawing.Color.Transparent;
            this._underlineCost.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._underlineCost.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._underlineCost.Location = new System.Drawing.Point(18, 224);
            this._underlineCost.Name = "_underlineCost";
            this._underlineCost.Size = new System.Drawing.Size(676, 16);
            this._underlineCost.TabIndex = 116;
            this._underlineCost.Text = "______________________________________________________________________________________________________________________________________________________________________________________";
            // 
            // _lblProfileInformationHeader
            // 
            this._lblProfileInformationHeader.AutoSize = true;
            this._lblProfileInformationHeader.BackColor = System.Drawing.Color.Transparent;
            this._lblProfileInformationHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblProfileInformationHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._lblProfileInformationHeader.Location = new System.Drawing.Point(18, 156);
            this._lblProfileInformationHeader.Name = "_lblProfileInformationHeader";
            this._lblProfileInformationHeader.Size = new System.Drawing.Size(114, 13);
            this._lblProfileInformationHeader.TabIndex = 8;
            this._lblProfileInformationHeader.Text = "Profile Information";
            // 
            // _underlineProfile
            // 
            this._underlineProfile.BackColor = System.Drawing.Color.Transparent;
            this._underlineProfile.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._underlineProfile.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._underlineProfile.Location = new System.Drawing.Point(18, 160);
            this._underlineProfile.Name = "_underlineProfile";
            this._underlineProfile.Size = new System.Drawing.Size(676, 16);
            this._underlineProfile.TabIndex = 115;
            this._underlineProfile.Text = "______________________________________________________________________________________________________________________________________________________________________________________";
            // 
            // _lblAdministrativeInformationHeader
            // 
            this._lblAdministrativeInformationHeader.AutoSize = true;
            this._lblAdministrativeInformationHeader.BackColor = System.Drawing.Color.Transparent;
            this._lblAdministrativeInformationHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblAdministrativeInformationHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._lblAdministrativeInformationHeader.Location = new System.Drawing.Point(18, 76);
            this._lblAdministrativeInformationHeader.Name = "_lblAdministrativeInformationHeader";
            this._lblAdministrativeInformationHeader.Size = new System.Drawing.Size(162, 13);
            this._lblAdministrativeInformationHeader.TabIndex = 10;
            this._lblAdministrativeInformationHeader.Text = "Administrative Information";
            // 
            // _underlineAdmin
            // 
            this._underlineAdmin.BackColor = System.Drawing.Color.Transparent;
            this._underlineAdmin.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._underlineAdmin.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._underlineAdmin.Location = new System.Drawing.Point(18, 80);
            this._underlineAdmin.Name = "_underlineAdmin";
            this._underlineAdmin.Size = new System.Drawing.Size(676, 16);
            this._underlineAdmin.TabIndex = 114;
            this._underlineAdmin.Text = "______________________________________________________________________________________________________________________________________________________________________________________";
            // 
            // _lblOrigTotal
            // 
            this._lblOrigTotal.BackColor = System.Drawing.Color.White;
            this._lblOrigTotal.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblOrigTotal.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._lblOrigTotal.Location = new System.Drawing.Point(142, 404);
            this._lblOrigTotal.Name = "_lblOrigTotal";
            this._lblOrigTotal.Size = new System.Drawing.Size(176, 24);
            this._lblOrigTotal.TabIndex = 66;
            this._lblOrigTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblSquareFeet
            // 
            this._lblSquareFeet.BackColor = System.Drawing.Color.White;
            this._lblSquareFeet.Location = new System.Drawing.Point(512, 180);
            this._lblSquareFeet.Name = "_lblSquareFeet";
            this._lblSquareFeet.Size = new System.Drawing.Size(162, 16);
            this._lblSquareFeet.TabIndex = 55;
            // 
            // _lblPricingArea
            // 
            this._lblPricingArea.BackColor = System.Drawing.Color.White;
            this._lblPricingArea.Location = new System.Drawing.Point(512, 132);
            this._lblPricingArea.Name = "_lblPricingArea";
            this._lblPricingArea.Size = new System.Drawing.Size(162, 16);
            this._lblPricingArea.TabIndex = 54;
            // 
            // _lblDateCalculated
            // 
            this._lblDateCalculated.BackColor = System.Drawing.Color.White;
            this._lblDateCalculated.Location = new System.Drawing.Point(512, 116);
            this._lblDateCalculated.Name = "_lblDateCalculated";
            this._lblDateCalculated.Size = new System.Drawing.Size(162, 16);
            this._lblDateCalculated.TabIndex = 59;
            // 
            // _lblDateEntered
            // 
            this._lblDateEntered.BackColor = System.Drawing.Color.White;
            this._lblDateEntered.Location = new System.Drawing.Point(512, 100);
            this._lblDateEntered.Name = "_lblDateEntered";
            this._lblDateEntered.Size = new System.Drawing.Size(162, 16);
            this._lblDateEntered.TabIndex = 58;
            // 
            // _lblName
            // 
            this._lblName.BackColor = System.Drawing.Color.White;
            this._lblName.Location = new System.Drawing.Point(186, 100);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(191, 16);
            this._lblName.TabIndex = 57;
            // 
            // _lblResultsTitle
            // 
            this._lblResultsTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lblResultsTitle.BackColor = System.Drawing.Color.Transparent;
            this._lblResultsTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblResultsTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._lblResultsTitle.Location = new System.Drawing.Point(208, 12);
            this._lblResultsTitle.Name = "_lblResultsTitle";
            this._lblResultsTitle.Size = new System.Drawing.Size(298, 24);
            this._lblResultsTitle.TabIndex = 40;
            this._lblResultsTitle.Text = "Results";
            this._lblResultsTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblNameHeader
            // 
            this._lblNameHeader.BackColor = System.Drawing.Color.White;
            this._lblNameHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblNameHeader.Location = new System.Drawing.Point(21, 100);
            this._lblNameHeader.Name = "_lblNameHeader";
            this._lblNameHeader.Size = new System.Drawing.Size(159, 16);
            this._lblNameHeader.TabIndex = 36;
            this._lblNameHeader.Text = "Name:";
            // 
            // _lblPricingAreaHeader
            // 
            this._lblPricingAreaHeader.BackColor = System.Drawing.Color.White;
            this._lblPricingAreaHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblPricingAreaHeader.Location = new System.Drawing.Point(383, 132);
            this._lblPricingAreaHeader.Name = "_lblPricingAreaHeader";
            this._lblPricingAreaHeader.Size = new System.Drawing.Size(123, 16);
            this._lblPricingAreaHeader.TabIndex = 38;
            this._lblPricingAreaHeader.Text = "Pricing Area:";
            // 
            // _lblStreetAddressHeader
            // 
            this._lblStreetAddressHeader.BackColor = System.Drawing.Color.White;
            this._lblStreetAddressHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblStreetAddressHeader.Location = new System.Drawing.Point(21, 116);
            this._lblStreetAddressHeader.Name = "_lblStreetAddressHeader";
            this._lblStreetAddressHeader.Size = new System.Drawing.Size(159, 16);
            this._lblStreetAddressHeader.TabIndex = 37;
            this._lblStreetAddressHeader.Text = "Street Address:";
            // 
            // _lblDateCalculatedHeader
            // 
            this._lblDateCalculatedHeader.BackColor = System.Drawing.Color.White;
            this._lblDateCalculatedHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblDateCalculatedHeader.Location = new System.Drawing.Point(383, 116);
            this._lblDateCalculatedHeader.Name = "_lblDateCalculatedHeader";
            this._lblDateCalculatedHeader.Size = new System.Drawing.Size(123, 16);
            this._lblDateCalculatedHeader.TabIndex = 33;
            this._lblDateCalculatedHeader.Text = "Date Calculated:";
            // 
            // _lblDateEnteredHeader
            // 
            this._lblDateEnteredHeader.BackColor = System.Drawing.Color.White;
            this._lblDateEnteredHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblDateEnteredHeader.Location = new System.Drawing.Point(383, 100);
            this._lblDateEnteredHeader.Name = "_lblDateEnteredHeader";
            this._lblDateEnteredHeader.Size = new System.Drawing.Size(123, 16);
            this._lblDateEnteredHeader.TabIndex = 18;
            this._lblDateEnteredHeader.Text = "Date Entered:";
            // 
            // _lblCityStateZipHeader
            // 
            this._lblCityStateZipHeader.BackColor = System.Drawing.Color.White;
            this._lblCityStateZipHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblCityStateZipHeader.Location = new System.Drawing.Point(21, 132);
            this._lblCityStateZipHeader.Name = "_lblCityStateZipHeader";
            this._lblCityStateZipHeader.Size = new System.Drawing.Size(159, 16);
            this._lblCityStateZipHeader.TabIndex = 17;
            this._lblCityStateZipHeader.Text = "City, State, Zip Code:";
            // 
            // _lblConfigurationHeader
            // 
            this._lblConfigurationHeader.BackColor = System.Drawing.Color.White;
            this._lblConfigurationHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblConfigurationHeader.Location = new System.Drawing.Point(21, 180);
            this._lblConfigurationHeader.Name = "_lblConfigurationHeader";
            this._lblConfigurationHeader.Size = new System.Drawing.Size(159, 16);
            this._lblConfigurationHeader.TabIndex = 20;
            this._lblConfigurationHeader.Text = "Configuration:";
            // 
            // _lblBuiltInHeader
            // 
            this._lblBuiltInHeader.BackColor = System.Drawing.Color.White;
            this._lblBuiltInHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblBuiltInHeader.Location = new System.Drawing.Point(21, 196);
            this._lblBuiltInHeader.Name = "_lblBuiltInHeader";
            this._lblBuiltInHeader.Size = new System.Drawing.Size(159, 16);
            this._lblBuiltInHeader.TabIndex = 19;
            this._lblBuiltInHeader.Text = "Built In:";
            // 
            // _lblPurposeHeader
            // 
            this._lblPurposeHeader.BackColor = System.Drawing.Color.White;
            this._lblPurposeHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblPurposeHeader.Location = new System.Drawing.Point(383, 196);
            this._lblPurposeHeader.Name = "_lblPurposeHeader";
            this._lblPurposeHeader.Size = new System.Drawing.Size(123, 16);
            this._lblPurposeHeader.TabIndex = 14;
            this._lblPurposeHeader.Text = "Purpose:";
            // 
            // _lblSquareFeetHeader
            // 
            this._lblSquareFeetHeader.BackColor = System.Drawing.Color.White;
            this._lblSquareFeetHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblSquareFeetHeader.Location = new System.Drawing.Point(383, 180);
            this._lblSquareFeetHeader.Name = "_lblSquareFeetHeader";
            this._lblSquareFeetHeader.Size = new System.Drawing.Size(123, 16);
            this._lblSquareFeetHeader.TabIndex = 13;
            this._lblSquareFeetHeader.Text = "Square Feet:";
            // 
            // _lblStreetAddress
            // 
            this._lblStreetAddress.BackColor = System.Drawing.Color.White;
            this._lblStreetAddress.Location = new System.Drawing.Point(186, 116);
            this._lblStreetAddress.Name = "_lblStreetAddress";
            this._lblStreetAddress.Size = new System.Drawing.Size(191, 16);
            this._lblStreetAddress.TabIndex = 43;
            // 
            // _lblCityStateZip
            // 
            this._lblCityStateZip.BackColor = System.Drawing.Color.White;
            this._lblCityStateZip.Location = new System.Drawing.Point(186, 132);
            this._lblCityStateZip.Name = "_lblCityStateZip";
            this._lblCityStateZip.Size = new System.Drawing.Size(191, 16);
            this._lblCityStateZip.TabIndex = 44;
            // 
            // _lblConfiguration
            // 
            this._lblConfiguration.BackColor = System.Drawing.Color.White;
            this._lblConfiguration.Location = new System.Drawing.Point(186, 180);
            this._lblConfiguration.Name = "_lblConfiguration";
            this._lblConfiguration.Size = new System.Drawing.Size(191, 16);
            this._lblConfiguration.TabIndex = 41;
            // 
            // _lblBuiltIn
            // 
            this._lblBuiltIn.BackColor = System.Drawing.Color.White;
            this._lblBuiltIn.Location = new System.Drawing.Point(186, 196);
            this._lblBuiltIn.Name = "_lblBuiltIn";
            this._lblBuiltIn.Size = new System.Drawing.Size(191, 16);
            this._lblBuiltIn.TabIndex = 42;
            // 
            // _lblPurpose
            // 
            this._lblPurpose.BackColor = System.Drawing.Color.White;
            this._lblPurpose.Location = new System.Drawing.Point(512, 196);
            this._lblPurpose.Name = "_lblPurpose";
            this._lblPurpose.Size = new System.Drawing.Size(162, 16);
            this._lblPurpose.TabIndex = 45;
            this._lblPurpose.Text = "Condo Unit: As Built";
            // 
            // _lblTotalHeader
            // 
            this._lblTotalHeader.BackColor = System.Drawing.Color.White;
            this._lblTotalHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblTotalHeader.Location = new System.Drawing.Point(22, 412);
            this._lblTotalHeader.Name = "_lblTotalHeader";
            this._lblTotalHeader.Size = new System.Drawing.Size(70, 16);
            this._lblTotalHeader.TabIndex = 25;
            this._lblTotalHeader.Text = "Totals";
            // 
            // Results
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = false;
            this.Controls.Add(this._innerPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "Results";
            this.Size = new System.Drawing.Size(713, 706);
            this._innerPanel.ResumeLayout(false);
            this._innerPanel.PerformLayout();
            this._panelNotes.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Moves everything below the breakdown grid to follow the grid's current bottom. The
        /// totals are right-aligned to the grid columns. The second-column edges are derived from
        /// the grid's column widths. For example, with Left 18 and group, original-item and
        /// original-cost widths of 150, 200 and 90, the left edge is 458. Adding 24, a
        /// replacement-item width of 200 and a replacement-cost width of 90 gives a right edge of
        /// 772.
        /// </summary>
        private void AdjustBelowCostBreakdowns()
        {
            int leftMostOfSecondColumn = _costBreakdownDisplay.Left +
                                         _costBreakdownDisplay.GroupColumnWidth +
                                         _costBreakdownDisplay.OriginalItemWidth +
                                         _costBreakdownDisplay.OriginalCostWidth;
            int rightMostOfSecondColumn = 24 +
                                          leftMostOfSecondColumn +
                                          _costBreakdownDisplay.ReplacementItemWidth +
                                          _costBreakdownDisplay.ReplacementCostWidth;

            _lblEstimatedReplacementCostHeader.Top = _costBreakdownDisplay.Bottom;
            _underlineERC.Top = _lblEstimatedReplacementCostHeader.Top + LINE_RIGHT_ADJUSTMENT;
            _lblTotalHeader.Top = _underlineERC.Top + 28;
            _lblOrigTotal.Top = _lblTotalHeader.Top - 8;
            // Right-aligns the original total to the end of the original cost column.
            _lblOrigTotal.Left = leftMostOfSecondColumn - _lblOrigTotal.Width;
            _lblReplTotal.Top = _lblOrigTotal.Top;
            // Right-aligns the replacement total to the end of the replacement cost column. The
            // 24-pixel gap is included in rightMostOfSecondColumn.
            _lblReplTotal.Left = rightMostOfSecondColumn - _lblReplTotal.Width;

            _lblUpgradeCostsOnly.Top = _lblTotalHeader.Bottom + 8;
            _lblUpgradeCostOnlyDescription.Top = _lblUpgradeCostsOnly.Bottom;
            // Raised 8 pixels so the larger 14-point total lines up with the 8.25-point caption
            // next to it. The original total uses the same offset.
            _lblUpgradeCostTotal.Top = _lblUpgradeCostsOnly.Top - 8;
            _lblUpgradeCostTotal.Left = rightMostOfSecondColumn - _lblUpgradeCostTotal.Width;
 
            _panelNotes.Top = _lblUpgradeCostOnlyDescription.Bottom + 8;
            // Stretches the notes panel to one pixel short of the inner panel's right edge, so it
            // does not cover the painted border.
            _panelNotes.Width = _innerPanel.Width - 1 - _panelNotes.Left;

            // The inner panel ends 8 pixels below the notes. Its height therefore depends on how
            // many breakdown rows there are.
            _innerPanel.Height = _panelNotes.Bottom + 8;
        }

        private void SetLineWidths()
        {
            // make the lines out to the edge of the panel
            int width = Math.Max(_costBreakdownDisplay.Width + 16, _innerPanel.Width - (_underlineAdmin.Left + MIN_RIGHT_MARGIN));
            _underlineAdmin.Width = width;
            _underlineCost.Width = width;
            _underlineERC.Width = width;
            _underlineProfile.Width = width;
        }

        /// <summary>
        /// Centers the note labels in the notes panel, using the widest note label as the
        /// reference. The large disclaimer sits 16 pixels further left, and the Notes: caption
        /// lines up with the notes.
        /// </summary>
        private void CenterNotes()
        {
            // For example, with a panel width of 710 and a label width of 696, labelLeft is 355 -
            // 348, which gives 7.
            int centerPoint = _panelNotes.Width / 2;
            int labelLeft = centerPoint - (_labelNegativeReplCostDisclaimer.Width / 2);

            _labelNewAdditionDisclaimer.Left = labelLeft;
            _labelNoReplacementDisclaimer.Left = labelLeft;
            _labelNegativeReplCostDisclaimer.Left = labelLeft;
            _lblBigDisclaimer.Left = labelLeft - 16;
            _labelNotes.Left = _labelNewAdditionDisclaimer.Left;
        }

        /// <summary>
        /// The order matters here. The panel width is set first, because the notes panel width, the
        /// line widths and the centering all read it.
        /// </summary>
        private void _costBreakdownDisplay_SizeChanged(object sender, EventArgs e)
        {
            int lineRight = _costBreakdownDisplay.Left + _costBreakdownDisplay.Width + MIN_RIGHT_MARGIN;

            // The panel is wide enough for both the grid and the widest note label, plus the
            // margin on the right.
            _innerPanel.Width = Math.Max(lineRight, _labelNegativeReplCostDisclaimer.Right + MIN_RIGHT_MARGIN);

            AdjustBelowCostBreakdowns();
            SetLineWidths();
            CenterNotes();
        }

        /// <summary>
        /// Only the lines follow the control's size. The totals and notes move only when the grid
        /// changes size.
        /// </summary>
        private void Results_SizeChanged(object sender, EventArgs e)
        {
            SetLineWidths();
        }


        /// <summary>
        /// Fills every field from the estimate. It then records this page as the current page.
        /// </summary>
        public override void LoadData() 
        {
            EstData estData = _pXVData.EstData;

            LoadName(estData);
            LoadAddress(estData);
            LoadDateEntered(estData);
            LoadDateCalculated(estData);
            LoadPricingArea(estData);

            LoadConfiguration();
            LoadBuiltIn();
            LoadSquareFeet();

            LoadCostBreakdownAmounts();
            LoadTotals();

            // Marks this page as the current one in the shared data.
            _pXVData.CurrentPage = WinID;
        }
        public override void ClearData() { }
        public override void SaveData(bool clearPicklists) { }
        public override void SetFocus() { Focus(); }
        public override PageErrorInfo ValidatePage() { return null; }

        private void LoadName(EstData estData2)
        {
            _lblName.Text = estData2.Client.Name;
        }

        private void LoadAddress(EstData estData2)
        {
            AddressDoc primAddrDoc = new AddressDoc();
            // Fills primAddrDoc in place with the client's primary address. Street and city come
            // from that document.
            estData2.Client.Addresses.GetPrimary(out primAddrDoc);

            _lblStreetAddress.Text = primAddrDoc.Street;
            _lblCityStateZip.Text = primAddrDoc.CityStatePostal;
        }

        private void LoadDateEntered(EstData estData2)
        {
            XWDateTime dateEntered = estData2.Adm.DateEntered;
            _lblDateEntered.Text = dateEntered.ToShortDateString();
        }

        private void LoadDateCalculated(EstData estData2)
        {
            ABSymbolTree3Doc doc = estData2.Info.XpertVars;
            ABPairSet filter = XVDataAB.GetStandardFilter();

            // The calculation date is stored under the standard filter in the project's symbol
            // tree, not in the administrative data.
            XWDateTime dateCalculated = XVDataAB.ReadDate(doc, filter, "DATE_CALCULATED");
            _lblDateCalculated.Text = dateCalculated.ToShortDateString();
        }

        private void LoadPricingArea(EstData estData2)
        {
            _lblPricingArea.Text = estData2.Prm.PriceList;
        }

        /// <summary>
        /// Appends the description of every configuration type whose percent is above zero. The
        /// descriptions are joined with no separator, and the text is empty when none is selected.
        /// </summary>
        private void LoadConfiguration()
        {
            string txt = "";

			int sectionIdx = (int)XVDataAB.ABQuestionSection.Profile;
			int qCount = _pXVData.GetQuestions(sectionIdx).Count;
            for (int index = 0; index < qCount; ++index)
            {
                string tag = _pXVData.GetTagForQuestionSectionAndIndex(sectionIdx, index);

                // is selected.
                int pct = _pXVData.GetPercentStructType(tag);
                if (pct > 0)
                {
                    txt += _pXVData.GetStructTypeDesc(tag);
                }
            }
            _lblConfiguration.Text = txt;
        }

        private void LoadBuiltIn()
        {
            _lblBuiltIn.Text = _pXVData.YearBuilt.ToString();
        }

        private void LoadSquareFeet()
        {
            // N0 shows whole square feet with group separators, for example 1,250.
            _lblSquareFeet.Text = _pXVData.UserDefinedTotalSF.ToString("N0");
        }

        /// <summary>
        /// BeginUpdate/EndUpdate bracket all the group loads, so the grid redraws once. The layout
        /// is then adjusted in case the grid's size did not change.
        /// </summary>
        private void LoadCostBreakdownAmounts()
        {
            _costBreakdownDisplay.BeginUpdate();
            _costBreakdownDisplay.Clear();

            // The group order here sets the row order in the breakdown.
            LoadInteriorFeatureDisplayItems();
            LoadKitchensDisplayItems();
            LoadBathroomsDisplayItems();
            LoadAdditionalFeaturesDisplayItems();
            LoadHomeSystemsDisplayItems();
            LoadExteriorFeaturesDisplayItems();
            LoadUserDefinedFeaturesDisplayItems();

            _costBreakdownDisplay.EndUpdate();
            AdjustBelowCostBreakdowns();
        }

        private void LoadTotals()
        {
            ABSymbolTree3Doc doc = _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = XVDataAB.GetStandardFilter();

            double total = 0.00;
            // ReadDouble fills total by reference. The same variable is used for all three totals,
            // one after the other.
            XVDataAB.ReadDouble(doc, filter, "ORIGINAL_TOTAL", ref total);
            _lblOrigTotal.Text = GetCostString(total);
            XVDataAB.ReadDouble(doc, filter, "REPLACEMENT_TOTAL", ref total);
            _lblReplTotal.Text = GetCostString(total);
            XVDataAB.ReadDouble(doc, filter, "UPGRADE_TOTAL", ref total);
            _lblUpgradeCostTotal.Text = GetCostString(total);
        }

        /// <summary>
        /// Turns each replacement item into one display row. When the original description is NONE,
        /// the row shows the new-addition marker with no cost. When the replacement description is
        /// NONE, it shows the no-replacement marker with no cost. When the original cost is higher
        /// than the replacement cost, both costs get the "**" marker explained in the notes.
        /// </summary>
        private void AddDisplayItemsFromReplItemsDoc(string pGroupName, XVReplItemsDoc pReplItems, List<ABResultItem> pDisplayItemsList)
        {
            XVReplItemDoc replacementItemDoc = new XVReplItemDoc();
            if (pReplItems.GetFirst(out replacementItemDoc))
            {
                do
                {
                    ABResultItem resultItem = new ABResultItem();
                    resultItem.ResultGroup = pGroupName;

                    string itemDesc = replacementItemDoc.OriginalDesc;
                    double originalCost = replacementItemDoc.OriginalCost;
                    double replacementCost = replacementItemDoc.ReplacementCost;
                    if (string.Compare(itemDesc, XVRS.NONE) == 0)
                    {
                        resultItem.OriginalItem = XVRS.TIMESNEW_ADDITIONTIMES;
                        resultItem.OriginalCost = "";
                    }
                    else
                    {
                        resultItem.OriginalItem = itemDesc;
                        if (originalCost > replacementCost)
                        {
                            resultItem.OriginalCost = GetCostString(originalCost) + "**"; ;
                        }
                        else
                        {
                            resultItem.OriginalCost = GetCostString(originalCost);
                        }
                    }

                    itemDesc = replacementItemDoc.ReplacementDesc;
                    if (string.Compare(itemDesc, XVRS.NONE) == 0)
                    {
                        resultItem.ReplacementItem = XVRS.TIMESNO_REPLACEMENTTIMES;
                        resultItem.ReplacementCost = "";
                    }
                    else
                    {
                        resultItem.ReplacementItem = itemDesc;
                        if (originalCost > replacementCost)
                        {
                            resultItem.ReplacementCost = GetCostString(replacementCost) + "**";
                        }
                        else
                        {
                            resultItem.ReplacementCost = GetCostString(replacementCost);
                        }
                    }

                    pDisplayItemsList.Add(resultItem);
                } while (pReplItems.GetNext(replacementItemDoc, out replacementItemDoc)); 
            }
        }

        private static string GetCostString(double cost)
        {
            // Formatted as currency in the current culture.
            return cost.ToString("C");
        }

        /// <summary>
        /// Every new feature is shown as a new addition. The original side is left empty and only
        /// the replacement cost is shown.
        /// </summary>
        private static void AddDisplayItemsFromNewFeaturesDoc(string pGroupName, XVNewFeaturesDoc pNewFeatures, List<ABResultItem> pDisplayItemsList)
        {
            XVNewFeatureDoc newFeatureDoc = new XVNewFeatureDoc();
            if (pNewFeatures.GetFirst(out newFeatureDoc))
            {
                do
                {
                    ABResultItem resultItem = new ABResultItem();
                    resultItem.ResultGroup = pGroupName;
                    resultItem.OriginalItem = XVRS.TIMESNEW_ADDITIONTIMES;
                    resultItem.OriginalCost = "";
                    resultItem.ReplacementItem = newFeatureDoc.Desc;
                    resultItem.ReplacementCost = GetCostString(newFeatureDoc.ReplacementCost);

                    pDisplayItemsList.Add(resultItem);
                } while (pNewFeatures.GetNext(newFeatureDoc, out newFeatureDoc));
            }
        }

        private void LoadInteriorFeatureDisplayItems()
        {
            XVDoc doc = _pXVData.NewXVDoc;
            XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;
            InteriorFinishesUpgradesSectionDoc interiorFinishes = asBuiltDoc.InteriorFinishesUpgradesSectionDoc;

            List<ABResultItem> displayItemsList = new List<ABResultItem>();

            if (interiorFinishes != null)
            {
                XVReplItemsDoc flooringItems = interiorFinishes.FloorCoveringItems;
                AddDisplayItemsFromReplItemsDoc(XVRS.FLOOR_COVERINGS, flooringItems, displayItemsList);

                XVReplItemsDoc wallItems = interiorFinishes.WallFinishItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.WALL_FINISHES, wallItems, displayItemsList);

                XVReplItemsDoc ceilingItems = interiorFinishes.CeilingFinishItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.CEILING_FINISHES, ceilingItems, displayItemsList);
            }

            _costBreakdownDisplay.AddDisplayItems(displayItemsList);
        }

        private void LoadKitchensDisplayItems()
        {
            List<ABResultItem> displayItemsList = new List<ABResultItem>();

            XVDoc doc = _pXVData.NewXVDoc;
            XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;
            KitchensDoc kitchensDoc = asBuiltDoc.KitchensDoc;

            // Each item type is collected across all kitchens before the next type, so rows are
            // grouped by type, for example all refrigerators and then all ranges, not by kitchen.
            int count = kitchensDoc.GetCount();
            for (int i = 0; i < count; ++i)
            {
                KitchenItemDoc kitchenItemDoc = new KitchenItemDoc();
                if (kitchensDoc.GetNth(i, out kitchenItemDoc))
                {
                    XVReplItemsDoc refrigItems = kitchenItemDoc.RefrigeratorItemsDoc;
                    AddDisplayItemsFromReplItemsDoc(XVRS.KITCHEN___REFRIGERATORS, refrigItems, displayItemsList);
                }
            }
            for (int i = 0; i < count; ++i)
            {
                KitchenItemDoc kitchenItemDoc = new KitchenItemDoc();
                if (kitchensDoc.GetNth(i, out kitchenItemDoc))
                {
                    XVReplItemsDoc rangeItems = kitchenItemDoc.RangeOvenItemsDoc;
                    AddDisplayItemsFromReplItemsDoc(XVRS.KITCHEN___RANGE___OVENS, rangeItems, displayItemsList);
                }
            }
            for (int i = 0; i < count; ++i)
            {
                KitchenItemDoc kitchenItemDoc = new KitchenItemDoc();
                if (kitchensDoc.GetNth(i, out kitchenItemDoc))
                {
                    XVReplItemsDoc rangeHoodItems = kitchenItemDoc.RangeHoodItemsDoc;
                    AddDisplayItemsFromReplItemsDoc(XVRS.KITCHEN___RANGE_HOODS, rangeHoodItems, displayItemsList);
                } 
            }
            for (int i = 0; i < count; ++i)
            {
                KitchenItemDoc kitchenItemDoc = new KitchenItemDoc();
                if (kitchensDoc.GetNth(i, out kitchenItemDoc))
                {
                    XVReplItemsDoc dishwasherItems = kitchenItemDoc.DishwasherItemsDoc;
                    AddDisplayItemsFromReplItemsDoc(XVRS.KITCHEN___DISHWASHERS, dishwasherItems, displayItemsList);
                } 
            }
            for (int i = 0; i < count; ++i)
            {
                KitchenItemDoc kitchenItemDoc = new KitchenItemDoc();
                if (kitchensDoc.GetNth(i, out kitchenItemDoc))
                {
                    XVReplItemsDoc kitchenItems = kitchenItemDoc.OtherItemsDoc;
                    AddDisplayItemsFromReplItemsDoc(XVRS.KITCHEN___OTHER, kitchenItems, displayItemsList);
                } 
            }
            for (int i = 0; i < count; ++i)
            {
                KitchenItemDoc kitchenItemDoc = new KitchenItemDoc();
                if (kitchensDoc.GetNth(i, out kitchenItemDoc))
                {
                    XVReplItemsDoc kitchenItems = kitchenItemDoc.CountertopsItemsDoc;
                    AddDisplayItemsFromReplItemsDoc(XVRS.KITCHEN___COUNTERTOPS, kitchenItems, displayItemsList);
                }
            }
            for (int i = 0; i < count; ++i)
            {
                KitchenItemDoc kitchenItemDoc = new KitchenItemDoc();
                if (kitchensDoc.GetNth(i, out kitchenItemDoc))
                {
                    XVReplItemsDoc kitchenItems = kitchenItemDoc.CabinetryItemsDoc;
                    AddDisplayItemsFromReplItemsDoc(XVRS.KITCHEN___CABINETRY, kitchenItems, displayItemsList);
                }
            }
            for (int i = 0; i < count; ++i)
            {
                KitchenItemDoc kitchenItemDoc = new KitchenItemDoc();
                if (kitchensDoc.GetNth(i, out kitchenItemDoc))
                {
                    XVNewFeaturesDoc newCabinetFeatures = kitchenItemDoc.NewCabinetFeaturesDoc;
                    AddDisplayItemsFromNewFeaturesDoc(XVRS.KITCHEN___NEW_CABINET_FEATURES, newCabinetFeatures, displayItemsList);
                }
            }

            _costBreakdownDisplay.AddDisplayItems(displayItemsList);
        }

        private void LoadBathroomsDisplayItems()
        {
            XVDoc doc = _pXVData.NewXVDoc;
            XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;
            BathroomsDoc pBathroomsDoc = asBuiltDoc.BathroomsDoc;

            List<ABResultItem> displayItemsList = new List<ABResultItem>();

            if (pBathroomsDoc != null)
            {
                XVReplItemsDoc pSinksItems = pBathroomsDoc.SinkItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.BATHROOM___SINKS, pSinksItems, displayItemsList);

                XVReplItemsDoc pBathtubItems = pBathroomsDoc.BathtubItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.BATHROOM___BATHTUBS, pBathtubItems, displayItemsList);

                XVReplItemsDoc pShowerItems = pBathroomsDoc.SeparateShowerItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.BATHROOM___SEPARATE_SHOWERS, pShowerItems, displayItemsList);

                XVReplItemsDoc pCommodeItems = pBathroomsDoc.CommodeItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.BATHROOM___COMMODES, pCommodeItems, displayItemsList);

                XVReplItemsDoc pBidetItems = pBathroomsDoc.BidetItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.BATHROOM___BIDETS, pBidetItems, displayItemsList);

                XVReplItemsDoc pVanityTopItems = pBathroomsDoc.VanityTopsItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.BATHROOM___VANITY_TOPS, pVanityTopItems, displayItemsList);

                XVReplItemsDoc pVanityCabinetItems = pBathroomsDoc.VanityCabinetItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.BATHROOM___VANITY_CABINETRY, pVanityCabinetItems, displayItemsList);

                XVNewFeaturesDoc pVanityFeatures = pBathroomsDoc.NewVanityFeaturesDoc;
                AddDisplayItemsFromNewFeaturesDoc(XVRS.BATHROOM___NEW_VANITY_FEATURES, pVanityFeatures, displayItemsList);
                
                XVNewFeaturesDoc pOtherFeatures = pBathroomsDoc.OtherFeaturesDoc;
                AddDisplayItemsFromNewFeaturesDoc(XVRS.BATHROOM___OTHER, pOtherFeatures, displayItemsList);
            }
            _costBreakdownDisplay.AddDisplayItems(displayItemsList);
        }

        private void LoadAdditionalFeaturesDisplayItems()
        {
            XVDoc doc = _pXVData.NewXVDoc;
            XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;
            AdditionalFeaturesDoc pAdditionalFeaturesDoc = asBuiltDoc.AdditionalFeaturesDoc;

            List<ABResultItem> displayItemsList = new List<ABResultItem>();

            if (pAdditionalFeaturesDoc != null)
            {
                XVReplItemsDoc pChandelierItems = pAdditionalFeaturesDoc.ChandelierItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.CHANDELIERS, pChandelierItems, displayItemsList);

                XVReplItemsDoc pVanityLights = pAdditionalFeaturesDoc.BathVanityLightsItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.BATH_VANITY_LIGHTS, pVanityLights, displayItemsList);

                XVReplItemsDoc pOtherLights = pAdditionalFeaturesDoc.OtherLightsItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.OTHER_LIGHTS, pOtherLights, displayItemsList);

                XVNewFeaturesDoc pNewLights = pAdditionalFeaturesDoc.NewLightsAddedDoc;
                AddDisplayItemsFromNewFeaturesDoc(XVRS.NEW_LIGHTS, pNewLights, displayItemsList);

                XVReplItemsDoc pInteriorDoors = pAdditionalFeaturesDoc.InteriorDoorsItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.INTERIOR_DOORS, pInteriorDoors, displayItemsList);

                XVReplItemsDoc pWindowTrim = pAdditionalFeaturesDoc.WindowTrimItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.WINDOW_TRIM, pWindowTrim, displayItemsList);

                XVReplItemsDoc pBaseMoldingItem = pAdditionalFeaturesDoc.BaseMoldingItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.BASE_MOLDING, pBaseMoldingItem, displayItemsList);

                XVReplItemsDoc pCrownMoldingItem = pAdditionalFeaturesDoc.CrownMoldingItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.CROWN_MOLDING, pCrownMoldingItem, displayItemsList);

                XVReplItemsDoc pChairRailItem = pAdditionalFeaturesDoc.ChairRailItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.CHAIR_RAIL, pChairRailItem, displayItemsList);

                XVNewFeaturesDoc pNewFeatures = pAdditionalFeaturesDoc.NewFeaturesDoc;
                AddDisplayItemsFromNewFeaturesDoc(XVRS.NEW_FEATURES, pNewFeatures, displayItemsList);

                XVNewFeaturesDoc pOtherFeatures = pAdditionalFeaturesDoc.OtherInteriorFeaturesAddedItemsDoc;
                AddDisplayItemsFromNewFeaturesDoc(XVRS.OTHER_INTERIOR_FEATURES, pOtherFeatures, displayItemsList);
            }
            _costBreakdownDisplay.AddDisplayItems(displayItemsList);
        }

        private void LoadHomeSystemsDisplayItems()
        {
            List<ABResultItem> displayItemsList = new List<ABResultItem>();

            XVDoc doc = _pXVData.NewXVDoc;
            XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;
            HomeSystemsDoc pHomeSystemsDoc = asBuiltDoc.HomeSystemsDoc;

            if (pHomeSystemsDoc != null)
            {
                XVReplItemsDoc pHeatingItems = pHomeSystemsDoc.HeatingItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.HEATING, pHeatingItems, displayItemsList);

                XVReplItemsDoc pCoolingItems = pHomeSystemsDoc.AirConditioningItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.AIR_CONDITIONING, pCoolingItems, displayItemsList);

                XVReplItemsDoc pOtherSystemsItems = pHomeSystemsDoc.SpecialtySystemsItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.SPECIALTY_SYSTEMS, pOtherSystemsItems, displayItemsList);

                XVReplItemsDoc pFireplaceItems = pHomeSystemsDoc.FireplaceItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.FIREPLACES, pFireplaceItems, displayItemsList);
            }
            _costBreakdownDisplay.AddDisplayItems(displayItemsList);
        }

        private void LoadExteriorFeaturesDisplayItems()
        {
            List<ABResultItem> displayItemsList = new List<ABResultItem>();

            XVDoc doc = _pXVData.NewXVDoc;
            XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;
            ExteriorFeatureUpgradesDoc pExteriorFeatureUpgradesDoc = asBuiltDoc.ExteriorFeatureUpgradesDoc;

            if(pExteriorFeatureUpgradesDoc != null)
            {
                XVReplItemsDoc pDoorItems = pExteriorFeatureUpgradesDoc.DoorsItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.DOORS, pDoorItems, displayItemsList);

                XVReplItemsDoc pWindowItems = pExteriorFeatureUpgradesDoc.WindowsItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.WINDOWS, pWindowItems, displayItemsList);

                XVNewFeaturesDoc pNewFeatures = pExteriorFeatureUpgradesDoc.OtherExteriorFeaturesAddedDoc;
                AddDisplayItemsFromNewFeaturesDoc(XVRS.OTHER_EXTERIOR_FEATURES, pNewFeatures, displayItemsList);

                XVReplItemsDoc pPatioDeckItems = pExteriorFeatureUpgradesDoc.PatioDecksItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.PATIOS___DECKS, pPatioDeckItems, displayItemsList);

                XVReplItemsDoc pDeckCoverItems = pExteriorFeatureUpgradesDoc.PatioDeckCoverItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.PATIO___DECK_COVER, pDeckCoverItems, displayItemsList);

                XVReplItemsDoc pEnclosureItems = pExteriorFeatureUpgradesDoc.EnclosureItemsDoc;
                AddDisplayItemsFromReplItemsDoc(XVRS.ENCLOSURES, pEnclosureItems, displayItemsList);
            }
            _costBreakdownDisplay.AddDisplayItems(displayItemsList);
        }

        /// <summary>
        /// In user-defined features, the original side is always shown and no NONE markers are
        /// used. Only the replacement cost gets the "**" marker when it is lower than the original.
        /// </summary>
        private void LoadUserDefinedFeaturesDisplayItems()
        {
            XVDoc doc = _pXVData.NewXVDoc;
            XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;
            XVAsBuiltUserDefinedFeaturesDoc featuresDoc = asBuiltDoc.UserDefinedFeaturesDoc;

            List<ABResultItem> displayItemsList = new List<ABResultItem>();

            XVAsBuiltUserDefinedFeatureDoc featureItemDoc = new XVAsBuiltUserDefinedFeatureDoc();
            if (featuresDoc != null && featuresDoc.GetFirst(out featureItemDoc))
            {
                do
                {
                    double origCost = featureItemDoc.OriginalCost;
                    double replCost = featureItemDoc.ReplacementCost;

                    ABResultItem resultItem = new ABResultItem();
                    resultItem.ResultGroup = XVRS.USER_DEFINED_FEATURE;
                    resultItem.OriginalItem = featureItemDoc.OriginalDesc;
                    resultItem.OriginalCost = GetCostString(origCost);
                    resultItem.ReplacementItem = featureItemDoc.ReplacementDesc;
                    if (origCost > replCost)
                    {
                        resultItem.ReplacementCost = GetCostString(replCost) + "**";
                    }
                    else
                    {
                        resultItem.ReplacementCost = GetCostString(replCost);
                    }
                    displayItemsList.Add(resultItem);
                } while (featuresDoc.GetNext(featureItemDoc, out featureItemDoc));
            }
            _costBreakdownDisplay.AddDisplayItems(displayItemsList);
        }

        /// <summary>
        /// Recalculates and writes the page data into the estimate before printing, so the report
        /// uses current values. Printing uses the report template with this estimate's profile
        /// code.
        /// </summary>
        public void HandlePrintButtonClicked()
        {
            _pXVWrit.Recalculate();
            _pXVData.WriteToEstData();
            IReportTemplate rt = _pXVData.Xm8Tables.Core.ReportTemplate;
            rt.Profile = _pXVData.ProfileCode;
#if false // PrintForm (the report print dialog) is in no part; 093's WPF PrintFormView prints instead (074's XVWriter.ShowPrintForm).
            using (PrintForm printForm = new PrintForm())
            {
                printForm.Initialize(_pXVData.EstData, rt);
                printForm.ShowDialog(_pXVWrit);
            }
#else
            _pXVWrit.ShowPrintForm(_pXVData.EstData);
#endif
        }

        private void _doNotReport_CheckedChanged(object sender, EventArgs e)
        {
            // Writes straight into the project info. SaveData does nothing on this page.
            _pXVWrit.GetEDPL().ED.Info.DoNotReport = _doNotReport.Checked;
        }

        private void _chgStatus1_Click(object sender, EventArgs e)
        {
            // The status is captured before ChangeStatus, because the refresh depends on what the
            // status was before the change.
            ProjectStatus status = (ProjectStatus)_pXVWrit.GetEDPL().ED.Info.Status;

            bool done = _pXVWrit.ChangeStatus();
            // The page refreshes only when the project was at progress end and the change
            // succeeded.
            if (status == ProjectStatus.Completed)
            {
                if (done == true)
                {
                    RefreshStatus();
                }
            }
        }
    }
}
