using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.UI;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.XV;
using Ixrerio.Busi.EstimateData;
using Ixrerio.UI.Print;
using Core.Sys;

namespace XV.UI
{
    /// <summary>
    /// Base results page for an estimate. It shows fixed details with labels that are added at run
    /// time for additional uses and cost breakdowns, and recalculates the vertical layout each time
    /// those are rebuilt. Subclasses supply the quality and purpose values.
    /// </summary>
    public abstract class Results : XVWriterChild
    {
        /// <summary>
        /// Height of every row added at run time; all row offsets are multiples of it.
        /// </summary>
        const int TEMP_LABEL_HEIGHT = 16;
        /// <summary>
        /// Separates the levels of a breakdown tag; each prefix before an underscore names a parent
        /// subtotal.
        /// </summary>
        const char SUBTOTAL_DELIMETER = '_';

        private Panel _innerPanel;
        protected Label _lblResultsTitle = null;
        protected Label _lblEstimatedReplacementCostHeader = null;
        protected Label _underlineERC = null;
        protected Label _lblCostBreakdownHeader = null;
        protected Label _underlineCost = null;
        protected Label _lblProfileInformationHeader = null;
        protected Label _underlineProfile = null;
        protected Label _lblPropertyInformationHeader = null;
        protected Label _underlineProperty = null;
        protected Label _lblAdministrativeInformationHeader = null;
        protected Label _underlineAdmin = null;
        protected Label _lblBigDisclaimer = null;
        protected Label _lblPricePerSquareFoot = null;
        protected Label _lblTotalSquareFeetHeader = null;
        protected Label _lblPurpose = null;
        protected Label _lblPerimeterLength = null;
        protected Label _lblPerimeterLengthHeader = null;
        protected Label _lblNumberOfStoriesHeader = null;
        protected Label _lblNumberOfStories = null;
        protected Label _lblContactHeader = null;
        protected Label _lblContact = null;
        protected Label _lblBuildingNumber = null;
        protected Label _lblBuildingNumberHeader = null;
        protected Label _lblPropertyName = null;
        protected Label _lblPropertyNameHeader = null;
        protected Label _lblPropertyStreetAddressHeader = null;
        protected Label _lblPropertyCityStateZipHeader = null;
        protected Label _lblPropertyStreetAddress = null;
        protected Label _lblPropertyCityStateZip = null;
        protected Label _lblPricePerSquareFootHeader = null;
        protected Label _lblDisclaimer = null;
        protected Label _lblTotal = null;
        protected Label _lblTotalSquareFeet = null;
        protected Label _lblPricingArea = null;
        protected Label _lblDateCalculated = null;
        protected Label _lblDateEntered = null;
        protected Label _lblName = null;
        protected Label _lblNameHeader = null;
        protected Label _lblPricingAreaHeader = null;
        protected Label _lblStreetAddressHeader = null;
        protected Label _lblDateCalculatedHeader = null;
        protected Label _lblDateEnteredHeader = null;
        protected Label _lblCityStateZipHeader = null;
        protected Label _lblPurposeHeader = null;
        protected Label _lblBuiltInHeader = null;
        protected Label _lblStreetAddress = null;
        protected Label _lblCityStateZip = null;
        protected Label _lblBuiltIn = null;
        protected Label _lblTotalHeader = null;
        protected Label _secondaryOccupanciesSFIsInAdditionToTotalSF = null;
        protected Label _lblSecondaryOccupanciesHeader = null;
        protected Label _underlineSecondaryOccupancies = null;
        protected Label _secOccColumnHeaderSF = null;
        protected Label _secOccColumnHeaderUse = null;
        protected Label _secOccColumnHeaderQuality = null;
        protected Label _lblQualityHeader = null;
        protected Label _lblQuality = null;
        protected Label _lblCostBreakdownAdditionalFeaturesHeader = null;
        protected Label _underlineCostBreakdownAdditionalFeatures = null;
        protected Label _lblCostBreakdownEquipmentFixturesHeader = null;
        protected Label _underlineCostBreakdownEquipmentFixtures = null;
        protected Label _secOccColumnHeaderAmount = null;
        protected Label _lblPrimaryUseCostHeader = null;
        protected Label _lblPrimaryUseCost = null;
        protected Label _lblACVTotalHeader = null;
        protected Label _lblACVTotal = null;
        protected Label _lblACVDisclaimer = null;
        private Label _lblAuxiliaryStructures;
        private int _bottomMostAdditionalCostBreakdown;
        private int _bottomMostCostBreakdown;
        private int _bottomMostEquipmentFixtureCostBreakdown;
        private bool _displayAdditionalFeaturesCostBreakdowns;
        private bool _displayEquipmentFixturesCostBreakdowns;
        private int _secondaryOccupancyCount;
        private bool _showAuxiliaryStructures;
        private string _purposeOrUse;
        private XVData _pXVData;
        private CheckBox _doNotReport;
        private LinkLabel _chgStatus1;
        private Label _status;
        protected Label _lblNumberOfUnits = null;
        protected Label _lblNumberOfUnitsHeader = null;
        private XVWriter _pXVWrit;

        /// <summary>
        /// Subclasses must fill this in when initializing the page.
        /// </summary>
        protected abstract void LoadQuality();
        /// <summary>
        /// Subclasses must fill this in when initializing the page.
        /// </summary>
        protected abstract string LoadPurpose();
        private static string COST_BD_FOR_AF_HEADER_DEFAULT_TEXT { get { return XVRS.COST_BREAKDOWN_FOR_ADDITIONAL_FEATURES; } }
        private static string COST_BD_FOR_AF_HEADER_TEXT { get { return XVRS.COST_BREAKDOWN_FOR_ADDITIONAL_FEATURESCOLON_; } }
        private static string COST_BD_FOR_FE_HEADER_DEFAULT_TEXT { get { return XVRS.COST_BREAKDOWN_FOR_EQUIPMENT_ANDAND_FIXTURES; } }
        private static string COST_BD_FOR_STF_HEADER_DEFAULT_TEXT  { get { return XVRS.COST_BREAKDOWN_FOR_STRUCTURAL_FEATURES; } }

        
        #region Constructor

        /// <summary>
        /// Double buffering with user painting avoids flicker while the many labels are moved.
        /// LanguageReplacer runs after InitializeComponent so it can find every designer control.
        /// </summary>
        public Results()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            /* Initializes the form */
            InitializeComponent();

            LanguageReplacer.Replace(this);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes the page with the writer and gets all appropriate events attached.
        /// </summary>
        public void Initialize(XVData xvData, XVWriter xvWrit, int pageID, bool isCommercial, int pageIDResults)
        {
            _type = pageIDResults;
            _innerPanel.BackColor = Color.White;
            _pXVData = xvData;
            _pXVWrit = xvWrit;
            _type = pageID;
            // Setting IsCommercial to false rearranges the page for agricultural use at once, so
            // this must come after the fields it uses have been created.
            this.IsCommercial = isCommercial;
            _innerPanel.Paint += new PaintEventHandler(_innerPanel_Paint);

            // disable do not report checkbox option according to license
            if (!_pXVWrit.GetEDPL().ED.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.NOT_REPORTED))
                _doNotReport.Hide();
            else
            {
                _doNotReport.Show();
                _doNotReport.Checked = _pXVWrit.GetEDPL().ED.Info.DoNotReport;
            }

            // establish the initial status string display
            RefreshStatus();
        }

        /// <summary>
        /// Refreshes the status and display Change string.
        /// </summary>
        public void RefreshStatus()
        {
            // Does nothing when no estimate is loaded.
            if (_pXVWrit.GetEDPL() != null)
            {
                // is it read-only?
                bool isReadOnly = _pXVWrit.GetEDPL().ED.IsReadOnly();
                // set main status
                Ixrerio.Data.ProjDoc.ProjectStatus status = _pXVWrit.GetEDPL().ED.Info.Status;
                // These states count as locked, and so does an active progress lock. In a locked
                // state the record-only box is disabled and the link offers to move back to in
                // progress.
                bool isProgressLocked = (_pXVWrit.GetEDPL().ED.Info.Status == ProjectStatus.PROGESSLOCKED)
                    || (_pXVWrit.GetEDPL().ED.Info.Status == ProjectStatus.Completed)
                    || (_pXVWrit.GetEDPL().ED.Info.Status == ProjectStatus.SYSTEM_UPDATED)
                    || (_pXVWrit.GetEDPL().ED.Info.Status == ProjectStatus.GATHERING_INFORMATION) 
                    || (_pXVWrit.GetEDPL().ED.Info.Status == ProjectStatus.Closed)
					|| (_pXVWrit.GetEDPL().ED.Info.ProgressLock);

                // Once the estimate has been corrected, the record-only box cannot be turned on.
                // If it is already on, it stays enabled so it can still be cleared.
                bool doNotEnableCorrectedRecordOnly = (_pXVWrit.GetEDPL().ED.Info.CorrectedCnt > 0)
                    && (!_doNotReport.Checked);

                _doNotReport.Enabled = (!isProgressLocked) && (!isReadOnly) && (!doNotEnableCorrectedRecordOnly);


                bool isAsg = _pXVWrit.GetEDPL().ED.Info.IsAsgn;
                bool isQR = _pXVWrit.GetEDPL().ED.Info.IsQRAsgn;
                // An assignment code of "XCORESTX" is treated the same as a field assignment for
                // the status text.
                bool isF = _pXVWrit.GetEDPL().ED.Info.IsFieldAsgn || _pXVWrit.GetEDPL().ED.Info.AsgnCode == "XCORESTX";
                bool iscol = _pXVWrit.GetEDPL().ED.Info.Collaborate;
                bool isProgressLocking = _pXVWrit.GetEDPL().ED.Info.ProgressLock;
                _status.Text = ProjInfoDoc.ProjectStatusString(status, isAsg, isF, isQR, iscol, isProgressLocking);

                // For an estimate that can be edited, the link offers the opposite state: in
                // progress when locked, completed otherwise.
                if (!isReadOnly)
                {
                    // then toggle the change option available
                    // if already not done, let the user do it
                    if (isProgressLocked)
                        _chgStatus1.Text = Ixrerio.Data.Res.RS.CHANGE_VAL_STATUS(ProjInfoDoc.ProjectStatusString(ProjectStatus.InProgress, isAsg, isF, isQR, iscol, isProgressLocking));
                    else
                        _chgStatus1.Text = Ixrerio.Data.Res.RS.CHANGE_VAL_STATUS(ProjInfoDoc.ProjectStatusString(ProjectStatus.Completed, isAsg, isF, isQR, iscol, isProgressLocking));
                    // show it
                    _chgStatus1.Visible = true;
                }
                else
                {
                    // otherwise, just no status
                    _chgStatus1.Text="";
                    // The tag marks the hidden link as read-only.
                    _chgStatus1.Tag=ProjectStatus.READ_ONLY;
                    _chgStatus1.Visible = false;
                }
            }
        }

        void _innerPanel_Paint(object sender, PaintEventArgs e)
        {
            // Draws the border on the inner panel on every repaint.
            PaintBorderOn(_innerPanel, e);
        }
        #endregion
        
        #region Cost Breakdown Variables

        private List<Control> _costBreakdownControls = new List<Control>();
        private List<CostBreakdown> _costBreakdowns = new List<CostBreakdown>();

        private int BottomMostAdditionalCostBreakdown
        {
            get { return _bottomMostAdditionalCostBreakdown; }
            set { _bottomMostAdditionalCostBreakdown = value; }
        }

        private int BottomMostCostBreakdown
        {
            get { return _bottomMostCostBreakdown; }
            set { _bottomMostCostBreakdown = value; }
        }
        
        private int BottomMostEquipmentFixtureCostBreakdown
        {
            get { return _bottomMostEquipmentFixtureCostBreakdown; }
            set { _bottomMostEquipmentFixtureCostBreakdown = value; }
        }

        private List<Control> CostBreakdownControls
        {
            get { return _costBreakdownControls; }
        }

        private List<CostBreakdown> CostBreakdowns
        {
            get { return _costBreakdowns; }
        }

        private bool DisplayAdditionalFeaturesCostBreakdowns
        {
            get { return _displayAdditionalFeaturesCostBreakdowns; }
            set
            {
                _displayAdditionalFeaturesCostBreakdowns = value;

                _lblCostBreakdownAdditionalFeaturesHeader.Visible = value;
                _underlineCostBreakdownAdditionalFeatures.Visible = value;
            }
        }

        private bool DisplayEquipmentFixturesCostBreakdowns
        {
            get { return _displayEquipmentFixturesCostBreakdowns; }
            set
            {
                _displayEquipmentFixturesCostBreakdowns = value;

                _lblCostBreakdownEquipmentFixturesHeader.Visible = value;
                _underlineCostBreakdownEquipmentFixtures.Visible = value;
            }
        }  

        #endregion

        #region Secondary Occupancy Variables

        private bool _isCommercial = true;
        private List<Control> _secondaryOccupancyLabels = new List<Control>();

        /// <summary>
        /// Setting this to false rearranges the page for agricultural use right away. Setting it
        /// back to true does not undo that layout.
        /// </summary>
        private bool IsCommercial
        {
            get { return _isCommercial; }
            set
            {
                _isCommercial = value;

                if (value == false)
                {
                    SetupForAgricultural();
                }
            }
        }

        private int SecondaryOccupancyCount
        {
            get { return _secondaryOccupancyCount; }
            set { _secondaryOccupancyCount = value; }
        }

        private List<Control> SecondaryOccupancyLabels
        {
            get { return _secondaryOccupancyLabels; }
            set { _secondaryOccupancyLabels = value; }
        }

        #endregion

        #region Show ACV

        private bool _showACV = true;
        protected bool ShowACV
        {
            get { return _showACV; }
            set
            {
                _showACV = value;

                _lblACVTotalHeader.Visible = value;
                _lblACVTotal.Visible = value;
                _lblACVDisclaimer.Visible = value;
            }
        }

        #endregion

        #region Show Auxiliary Structures

        protected bool ShowAuxiliaryStructures
        {
            get { return _showAuxiliaryStructures; }
            set
            {
                _showAuxiliaryStructures = value;

                _lblAuxiliaryStructures.Visible = _showAuxiliaryStructures;
            }
        }

        #endregion

        #region Data Setup
        
        /// <summary>
        /// Appends one breakdown row and adds its amount to every ancestor row whose tag is a
        /// prefix ending before an underscore. A tag with no underscore is treated as a top-level
        /// row and rolls up nowhere.
        /// </summary>
        public void AddCostBreakdown(String tag, String description, Double amount)
        {
            CostBreakdown costBreakdown;

            costBreakdown.tag = tag;
            costBreakdown.description = description;
            costBreakdown.amount = amount;

            CostBreakdowns.Add(costBreakdown);

            Int32 count = CostBreakdowns.Count;

            String subtotal = tag;
            
            // need to roll up the amounts into the subtotal.
            while (subtotal.IndexOf(SUBTOTAL_DELIMETER) >= 0)
            {
                Int32 pos = subtotal.LastIndexOf(SUBTOTAL_DELIMETER);
                
                subtotal = subtotal.Substring(0, pos);
                
                // Only rows already in the list receive the roll-up, so a parent tag must be added
                // before its children or it will miss their amounts. The loop bound includes the
                // row just added, but that row cannot equal a shorter prefix of its own tag.
                for (int i = 0; i < count; i++)
                {
                    CostBreakdown iCostBreakdown = CostBreakdowns[i];

                    if (iCostBreakdown.tag == subtotal)
                    {
                        Double newAmount = iCostBreakdown.amount + amount;

                        // CostBreakdown is copied out of the list by value, so the changed copy
                        // has to be written back by index for the new amount to stick.
                        iCostBreakdown.amount = newAmount;

                        CostBreakdowns[i] = iCostBreakdown;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one right-aligned currency amount for breakdown row index, measured from the
        /// underline of the section named by the flags. When neither flag is set, the main
        /// breakdown underline is used.
        /// </summary>
        private void AddCostBreakdownAmountLabel(Double amount, Int32 left, Int32 index, Boolean additionalFeaturesBreakdowns, Boolean equipmentFixturesBreakdowns)
        {
            int underlineBottom = _underlineCost.Bottom;

            if (additionalFeaturesBreakdowns)
                underlineBottom = _underlineCostBreakdownAdditionalFeatures.Bottom;
            else if (equipmentFixturesBreakdowns)
                underlineBottom = _underlineCostBreakdownEquipmentFixtures.Bottom;

            Int32 labelHeight = TEMP_LABEL_HEIGHT;
            Int32 labelWidth = 130;

            Label costBreakdownAmount = new Label();

            costBreakdownAmount.BackColor = _lblName.BackColor;
            costBreakdownAmount.Font = _lblName.Font;
            costBreakdownAmount.Height = labelHeight;
            costBreakdownAmount.Left = left;
            costBreakdownAmount.Text = amount.ToString("c2");
            costBreakdownAmount.TextAlign = ContentAlignment.TopRight;
            // Each row is TEMP_LABEL_HEIGHT pixels tall, so row 3 under an underline at bottom 413
            // sits at 413 + 16 * 3 = 461.
            costBreakdownAmount.Top = underlineBottom + (labelHeight * index);
            costBreakdownAmount.Width = labelWidth;

            _innerPanel.Controls.Add(costBreakdownAmount);
            // The label is tracked so ClearCostBreakdowns can remove and dispose it before the
            // next rebuild.
            CostBreakdownControls.Add(costBreakdownAmount);
        }

        /// <summary>
        /// Adds the caption for one breakdown row. When setBottomMostCostBreakdown is set, its
        /// bottom becomes the bottom of the section chosen by the flags, and the default flag takes
        /// priority over the other two.
        /// </summary>
        private void AddCostBreakdownHeaderLabel(String tag, String description, Int32 left, Int32 index, Boolean setBottomMostCostBreakdown, Boolean defaultCostBreakdown, Boolean additionalFeaturesBreakdowns, Boolean equipmentFixturesBreakdowns)
        {
            int underlineBottom = _underlineCost.Bottom;

            if (additionalFeaturesBreakdowns)
                underlineBottom = _underlineCostBreakdownAdditionalFeatures.Bottom;
            else if (equipmentFixturesBreakdowns)
                underlineBottom = _underlineCostBreakdownEquipmentFixtures.Bottom;

            Int32 labelHeight = TEMP_LABEL_HEIGHT;
            Int32 labelWidth = 195;
            
            Label costBreakdownHeader = new Label();

            costBreakdownHeader.BackColor = _lblNameHeader.BackColor;
            costBreakdownHeader.Font = _lblNameHeader.Font;
            costBreakdownHeader.Height = labelHeight;
            costBreakdownHeader.Left = left;
            costBreakdownHeader.Text = description + ":";
            costBreakdownHeader.Top = underlineBottom + (labelHeight * index);
            costBreakdownHeader.Width = labelWidth;

            _innerPanel.Controls.Add(costBreakdownHeader);
            CostBreakdownControls.Add(costBreakdownHeader);

            if (setBottomMostCostBreakdown == true)
            {
                // When setBottomMostCostBreakdown is set and all three flags are false, the
                // equipment and fixtures bottom is updated; the callers always pass exactly one of
                // the flags.
                if (defaultCostBreakdown == true)
                    BottomMostCostBreakdown = costBreakdownHeader.Bottom;
                else if (additionalFeaturesBreakdowns)
                    BottomMostAdditionalCostBreakdown = costBreakdownHeader.Bottom;
                else
                    BottomMostEquipmentFixtureCostBreakdown = costBreakdownHeader.Bottom;
            }
        }

        /// <summary>
        /// Adds one row of four labels to the additional-uses table. The number is the row position
        /// under the column headers, counted across nested uses, and it sets the vertical offset.
        /// </summary>
        public void AddSecondaryOccupancyData(String use, String quality, Int32 sf, Boolean sfIsInAddition, Int32 number, Double amount)
        {
            Label secondaryUseLabel = new Label();
            Label secondaryQualityLabel = new Label();
            Label secondarySquareFootageLabel = new Label();
            Label secondaryAmountLabel = new Label();

            secondaryUseLabel.Text = use;
            secondaryQualityLabel.Text = quality;

            secondarySquareFootageLabel.Text = sf.ToString("N0");

            if (sfIsInAddition == true)
            {
                // An asterisk marks area that is counted on top of the total square footage; the
                // footnote label explains the mark.
                secondarySquareFootageLabel.Text += "*";
            }

            secondaryAmountLabel.Text = amount.ToString("C");

            _innerPanel.Controls.Add(secondaryUseLabel);
            _innerPanel.Controls.Add(secondaryQualityLabel);
            _innerPanel.Controls.Add(secondarySquareFootageLabel);
            _innerPanel.Controls.Add(secondaryAmountLabel);

            SecondaryOccupancyLabels.Add(secondaryUseLabel);
            SecondaryOccupancyLabels.Add(secondaryQualityLabel);
            SecondaryOccupancyLabels.Add(secondarySquareFootageLabel);
            SecondaryOccupancyLabels.Add(secondaryAmountLabel);

            // The count drives where the footnote goes in AdjustBelowSecondaryOccupancies, so it
            // must count every row added, including nested ones.
            SecondaryOccupancyCount++;

            secondaryUseLabel.Height = TEMP_LABEL_HEIGHT;
            secondaryUseLabel.Width = _secOccColumnHeaderUse.Width;
            secondaryUseLabel.Left = _secOccColumnHeaderUse.Left;
            secondaryUseLabel.Top = _secOccColumnHeaderUse.Bottom + (secondaryUseLabel.Height * number);
            secondaryUseLabel.Visible = true;

            secondaryQualityLabel.Height = TEMP_LABEL_HEIGHT;
            secondaryQualityLabel.Width = _secOccColumnHeaderQuality.Width;
            secondaryQualityLabel.Left = _secOccColumnHeaderQuality.Left;
            // Every column uses the same row height, so the row offsets stay aligned across all
            // four columns.
            secondaryQualityLabel.Top = _secOccColumnHeaderQuality.Bottom + (secondaryUseLabel.Height * number);
            secondaryQualityLabel.Visible = true;

            secondarySquareFootageLabel.Height = TEMP_LABEL_HEIGHT;
            secondarySquareFootageLabel.Width = _secOccColumnHeaderSF.Width;
            secondarySquareFootageLabel.Left = _secOccColumnHeaderSF.Left;
            secondarySquareFootageLabel.Top = _secOccColumnHeaderSF.Bottom + (secondarySquareFootageLabel.Height * number);
            secondarySquareFootageLabel.Visible = true;

            secondaryAmountLabel.Height = TEMP_LABEL_HEIGHT;
            secondaryAmountLabel.Width = _secOccColumnHeaderAmount.Width;
            secondaryAmountLabel.Left = _secOccColumnHeaderAmount.Left;
            secondaryAmountLabel.Top = _secOccColumnHeaderAmount.Bottom + (secondaryAmountLabel.Height * number);
            secondaryAmountLabel.TextAlign = ContentAlignment.TopRight;
            secondaryAmountLabel.Visible = true;
        }

        /// <summary>
        /// Places the additional-features header 10 pixels below the lowest main breakdown row,
        /// then moves everything below it.
        /// </summary>
        private void AdjustBelowCostBreakdowns()
        {
            if (this.DisplayAdditionalFeaturesCostBreakdowns)
            {
                _lblCostBreakdownAdditionalFeaturesHeader.Top = this.BottomMostCostBreakdown + 10;
                _underlineCostBreakdownAdditionalFeatures.Top = _lblCostBreakdownAdditionalFeaturesHeader.Top + 4;
            }

            AdjustBelowAdditionalFeaturesCostBreakdowns();
        }

        /// <summary>
        /// Stacks the lower part of the page from the lowest shown breakdown section downward:
        /// estimate header, total, disclaimers, the optional ACV and auxiliary lines, and finally
        /// the long disclaimer. The panel and the page are then resized to fit.
        /// </summary>
        private void AdjustBelowAdditionalFeaturesCostBreakdowns()
        {
            if (IsCommercial)
            {
                if (this.DisplayAdditionalFeaturesCostBreakdowns)
                {
                    _lblEstimatedReplacementCostHeader.Top = (BottomMostAdditionalCostBreakdown + 10);
                }
                else
                {
                    _lblEstimatedReplacementCostHeader.Top = (BottomMostCostBreakdown + 10);
                }
            }
            else
            {
                // Non-commercial pages have an extra equipment and fixtures section. It sits below
                // whichever of the previous sections is lowest, and the estimate header then goes
                // below the lowest shown section.
                if (this.DisplayAdditionalFeaturesCostBreakdowns)
                {
                    _lblCostBreakdownEquipmentFixturesHeader.Top = this.BottomMostAdditionalCostBreakdown + 10;
                }
                else
                {
                    _lblCostBreakdownEquipmentFixturesHeader.Top = this.BottomMostCostBreakdown + 10;
                }
                _underlineCostBreakdownEquipmentFixtures.Top = _lblCostBreakdownEquipmentFixturesHeader.Top + 4;

                if (this.DisplayEquipmentFixturesCostBreakdowns)
                {
                    _lblEstimatedReplacementCostHeader.Top = (this.BottomMostEquipmentFixtureCostBreakdown + 10);
                }
                else if (this.DisplayAdditionalFeaturesCostBreakdowns)
                {
                    _lblEstimatedReplacementCostHeader.Top = (this.BottomMostAdditionalCostBreakdown + 10);
                }
                else
                {
                    _lblEstimatedReplacementCostHeader.Top = (this.BottomMostCostBreakdown + 10);
                }
            }
            
            _underlineERC.Top = _lblEstimatedReplacementCostHeader.Top + 4;

            _lblTotalHeader.Top = _underlineERC.Top + 28;
            // The total label is 8 pixels above its header, which lines the text of the larger
            // total font up with the header text.
            _lblTotal.Top = _lblTotalHeader.Top - 8;

            _lblDisclaimer.Top = _lblTotalHeader.Bottom;

            int belowTotalControlsBottom = _lblDisclaimer.Bottom;

            // Each optional block stacks on belowTotalControlsBottom, so hidden blocks take up no
            // space and the long disclaimer always follows the last shown block.
            if (ShowACV)
            {
                _lblACVTotalHeader.Top = belowTotalControlsBottom + 20;
                _lblACVTotal.Top = _lblACVTotalHeader.Top - 8;

                _lblACVDisclaimer.Top = _lblACVTotalHeader.Bottom;

                belowTotalControlsBottom = _lblACVDisclaimer.Bottom;
            }

            if (ShowAuxiliaryStructures)
            {
                _lblAuxiliaryStructures.Top = belowTotalControlsBottom + 24;

                belowTotalControlsBottom = _lblAuxiliaryStructures.Bottom;
            }

            _lblBigDisclaimer.Top = belowTotalControlsBottom + 4;

            // The page is resized to the content, and its height changes every time the breakdowns
            // or additional uses are rebuilt.
            _innerPanel.Height = _lblBigDisclaimer.Bottom + 4;
            this.Height = _innerPanel.Height;
        }

        public void SetAuxiliaryStructuresTotal(Double total)
        {
            _lblAuxiliaryStructures.Text = XVRS.AUXILIARY_STRUCTURES_TOTALCOLON + " " + total.ToString("C");
        }

        /// <summary>
        /// With additional uses, the footnote goes under the last row and the breakdown section
        /// goes 10 pixels below it. Without them, the breakdown section takes the place of the
        /// additional-uses header and its underline.
        /// </summary>
        public void AdjustBelowSecondaryOccupancies(Boolean secondaryOccupanciesExist)
        {
            if (secondaryOccupanciesExist == true)
            {
                // For example, with 3 rows under a header bottom of 355, the footnote goes at 355
                // + 3 * 16 = 403.
                _secondaryOccupanciesSFIsInAdditionToTotalSF.Top = (_secOccColumnHeaderUse.Bottom + (SecondaryOccupancyCount * TEMP_LABEL_HEIGHT));

                _lblCostBreakdownHeader.Top = (_secondaryOccupanciesSFIsInAdditionToTotalSF.Bottom + 10);
                _underlineCost.Top = (_lblCostBreakdownHeader.Top + 4);
            }
            else
            {
                _lblCostBreakdownHeader.Top = _lblSecondaryOccupanciesHeader.Top;
                _underlineCost.Top = _underlineSecondaryOccupancies.Top;
            }
            
            AdjustBelowCostBreakdowns();
        }

        /// <summary>
        /// Removes and disposes every dynamic breakdown label and empties the data list. Callers
        /// must then add rows again before InitializeCostBreakdowns, or the page shows no breakdown
        /// rows.
        /// </summary>
        public void ClearCostBreakdowns()
        {
            foreach (Control control in CostBreakdownControls)
            {
                _innerPanel.Controls.Remove(control);

                control.Dispose();
            }

            CostBreakdownControls.Clear();
            CostBreakdowns.Clear();
        }

        /// <summary>
        /// Does nothing when no additional-use rows exist. Otherwise it disposes the rows, hides
        /// the table headers and moves the breakdown section up under the structure details.
        /// </summary>
        public void ClearSecondaryOccupancies()
        {
            if (SecondaryOccupancyLabels.Count > 0)
            {
                _secOccColumnHeaderUse.Visible = false;
                _secOccColumnHeaderSF.Visible = false;
                _secondaryOccupanciesSFIsInAdditionToTotalSF.Visible = false;
                _secOccColumnHeaderAmount.Visible = false;

                Int32 count = SecondaryOccupancyLabels.Count;

                for (Int32 i = 0; i < count; i++)
                {
                    // The using block disposes each label after it is removed from the panel.
                    using (Control label = SecondaryOccupancyLabels[i])
                    {
                        _innerPanel.Controls.Remove(label);
                    }
                }

                SecondaryOccupancyLabels = new List<Control>();

                // Agricultural pages have no stories row, because SetupForAgricultural removes it,
                // so the breakdown section anchors on the quality row instead.
                if (IsCommercial == true)
                {
                    _lblCostBreakdownHeader.Top = _lblNumberOfStoriesHeader.Bottom + 8;
                }
                else
                {
                    _lblCostBreakdownHeader.Top = _lblQualityHeader.Bottom + 8;
                }

                _underlineCost.Top = _lblCostBreakdownHeader.Top + 4;

                AdjustBelowCostBreakdowns();
            }
        }

        /// <summary>
        /// Rebuilds the visible breakdown rows from CostBreakdowns, sorting each positive row into
        /// the main, additional-features or equipment-and-fixtures section. Headers are reset first
        /// so a section only shows if this pass finds its parent tag.
        /// </summary>
        public void InitializeCostBreakdowns()
        {
            ResetCostBreakdownHeaders();

            List<CostBreakdown> leftColumnCostBreakdowns = new List<CostBreakdown>();
            List<CostBreakdown> rightColumnCostBreakdowns = new List<CostBreakdown>();
            List<CostBreakdown> equipmentFixtureCostBreakdowns = new List<CostBreakdown>();

            Int32 count = CostBreakdowns.Count;

            for (int i = 0; i < count; i++)
            {
                CostBreakdown costBreakdown = CostBreakdowns[i];

                // Rows with a zero or negative amount are never shown, and a parent header with no
                // positive amount also leaves its section hidden.
                if (costBreakdown.amount > 0.0)
                {
                    if (IsCommercial == true)
                    {
                        // In commercial mode a tag starting with "ADDTL" belongs to the
                        // additional-features section. The exact tag "ADDTL" is that section's own
                        // total, so it only feeds the header text; its children become the rows.
                        if (costBreakdown.tag.StartsWith("ADDTL"))
                        {
                            if (costBreakdown.tag == "ADDTL")
                            {
                                DisplayAdditionalFeaturesCostBreakdowns = true;

                                _lblCostBreakdownAdditionalFeaturesHeader.Text = COST_BD_FOR_AF_HEADER_TEXT;
                                // The commercial header shows the section total next to its
                                // caption. For example, a total of 1234.5 is shown after the
                                // caption as "$1,234.50" under a US culture.
                                _lblCostBreakdownAdditionalFeaturesHeader.Text = _lblCostBreakdownAdditionalFeaturesHeader.Text + " " +
                                    costBreakdown.amount.ToString("c2");
                            }
                            else
                            {
                                rightColumnCostBreakdowns.Add(costBreakdown);
                            }
                        }
                        else
                        {
                            leftColumnCostBreakdowns.Add(costBreakdown);
                        }
                    }
                    else
                    {
                        // In non-commercial mode "STF" rows use the additional-features section
                        // and "FE" rows use the equipment and fixtures section. The bare "STF" and
                        // "FE" tags only switch their section on and set its caption, without a
                        // total.
                        if (costBreakdown.tag.StartsWith("STF"))
                        {
                            if (costBreakdown.tag == "STF")
                            {
                                DisplayAdditionalFeaturesCostBreakdowns = true;

                                _lblCostBreakdownAdditionalFeaturesHeader.Text = COST_BD_FOR_STF_HEADER_DEFAULT_TEXT;
                            }
                            else
                            {
                                rightColumnCostBreakdowns.Add(costBreakdown);
                            }
                        }
                        else if (costBreakdown.tag.StartsWith("FE"))
                        {
                            if (costBreakdown.tag == "FE")
                            {
                                DisplayEquipmentFixturesCostBreakdowns = true;

                                _lblCostBreakdownEquipmentFixturesHeader.Text = COST_BD_FOR_FE_HEADER_DEFAULT_TEXT;
                            }
                            else
                            {
                                equipmentFixtureCostBreakdowns.Add(costBreakdown);
                            }
                        }
                        else
                        {
                            leftColumnCostBreakdowns.Add(costBreakdown);
                        }
                    }
                }
            }

            // The order matters: the main section sets BottomMostCostBreakdown, which the next
            // sections use to place their headers before their own rows are laid out.
            InitializeNonAdditionalFeaturesCostBreakdowns(leftColumnCostBreakdowns);

            InitializeAdditionalFeaturesCostBreakdowns(rightColumnCostBreakdowns, false);

            // The equipment and fixtures section is only laid out for non-commercial pages. In
            // commercial mode any "FE" tags fall into the left-column list instead.
            if (IsCommercial == false)
                InitializeAdditionalFeaturesCostBreakdowns(equipmentFixtureCostBreakdowns, true);
        }

        private void InitializeNonAdditionalFeaturesCostBreakdowns(List<CostBreakdown> breakdowns)
        {
            Int32 totalBreakdowns = breakdowns.Count;
            // Rows are split across two columns, with the left column taking the extra row when
            // the count is odd. For example, 5 rows give 3 on the left and 2 on the right, and 0
            // rows add nothing.
            Int32 leftColumnBreakdowns = totalBreakdowns / 2;
            Int32 rightColumnBreakdowns = leftColumnBreakdowns;

            if (decimal.Remainder(totalBreakdowns, 2) > 0)
            {
                leftColumnBreakdowns++;
            }

            Int32 index = 0;

            // Seeding with the underline's bottom keeps the following sections correctly placed
            // when there are no rows; otherwise the last left-column row sets the value.
            BottomMostCostBreakdown = _underlineCost.Bottom;

            for (Int32 indexLeftColumn = 0; indexLeftColumn < leftColumnBreakdowns; indexLeftColumn++)
            {
                CostBreakdown costBreakdown = breakdowns[index];

                Boolean setBottomMostCostBreakdown = false;

                // Only the last left-column row records the section bottom. The left column is
                // never shorter than the right, so its last row is also the lowest one.
                if (indexLeftColumn == (leftColumnBreakdowns - 1))
                {
                    setBottomMostCostBreakdown = true;
                }

                AddCostBreakdownHeaderLabel(costBreakdown.tag, costBreakdown.description, _underlineCost.Left, indexLeftColumn, setBottomMostCostBreakdown, true, false, false);

                AddCostBreakdownAmountLabel(costBreakdown.amount, (_underlineCost.Left + 150), indexLeftColumn, false, false);

                index++;
            }

            // Right-column rows line up with the price-per-square-foot header, and every amount
            // sits 150 pixels to the right of its caption.
            Int32 rightColumnCostBreakdownLabelLeftOffset = _lblPricePerSquareFootHeader.Left;
            Int32 rightColumnCostBreakdownAmountLabelLeftOffset = (rightColumnCostBreakdownLabelLeftOffset + 150);

            // The right column continues through the same list where the left column stopped,
            // using index, so the two loops together visit each row exactly once.
            for (Int32 indexRightColumn = 0; indexRightColumn < rightColumnBreakdowns; indexRightColumn++)
            {
                CostBreakdown costBreakdown = breakdowns[index];

                AddCostBreakdownHeaderLabel(costBreakdown.tag, costBreakdown.description, rightColumnCostBreakdownLabelLeftOffset, indexRightColumn, false, true, false, false);

                AddCostBreakdownAmountLabel(costBreakdown.amount, rightColumnCostBreakdownAmountLabelLeftOffset, indexRightColumn, false, false);

                index++;
            }

            // Moves everything below the main breakdown to fit the rows just added.
            AdjustBelowCostBreakdowns();
        }

        /// <summary>
        /// Lays out the additional-features rows, or the equipment and fixtures rows when
        /// equipmentAndFixtures is true, in two columns under the matching underline. The column
        /// split follows the same rule as the main section.
        /// </summary>
        private void InitializeAdditionalFeaturesCostBreakdowns(List<CostBreakdown> breakdowns, Boolean equipmentAndFixtures)
        {
            Int32 totalBreakdowns = breakdowns.Count;
            Int32 leftColumnBreakdowns = totalBreakdowns / 2;
            Int32 rightColumnBreakdowns = leftColumnBreakdowns;

            if (decimal.Remainder(totalBreakdowns, 2) > 0)
            {
                leftColumnBreakdowns++;
            }

            Int32 index = 0;

            // The section bottom is reset to its own underline first, so an empty section still
            // gives a valid position for the content that follows.
            if (!equipmentAndFixtures)
            {
                BottomMostAdditionalCostBreakdown = _underlineCostBreakdownAdditionalFeatures.Bottom;
            }
            else
            {
                BottomMostEquipmentFixtureCostBreakdown = _underlineCostBreakdownEquipmentFixtures.Bottom;
            }

            for (Int32 indexLeftColumn = 0; indexLeftColumn < leftColumnBreakdowns; indexLeftColumn++)
            {
                CostBreakdown costBreakdown = breakdowns[index];

                Boolean setBottomMostCostBreakdown = false;

                if (indexLeftColumn == (leftColumnBreakdowns - 1))
                {
                    setBottomMostCostBreakdown = true;
                }
                
                // The two section flags are always opposite here, so AddCostBreakdownHeaderLabel
                // picks the matching underline and stores the matching bottom. Passing false for
                // the default flag keeps BottomMostCostBreakdown unchanged.
                AddCostBreakdownHeaderLabel(costBreakdown.tag, costBreakdown.description, _underlineCost.Left, indexLeftColumn, setBottomMostCostBreakdown, false, !equipmentAndFixtures, equipmentAndFixtures);
                
                AddCostBreakdownAmountLabel(costBreakdown.amount, (_underlineCost.Left + 150), indexLeftColumn, !equipmentAndFixtures, equipmentAndFixtures);

                index++;
            }

            Int32 rightColumnCostBreakdownLabelLeftOffset = _lblPricePerSquareFootHeader.Left;
            Int32 rightColumnCostBreakdownAmountLabelLeftOffset = (rightColumnCostBreakdownLabelLeftOffset + 150);

            for (Int32 indexRightColumn = 0; indexRightColumn < rightColumnBreakdowns; indexRightColumn++)
            {
                CostBreakdown costBreakdown = breakdowns[index];

                AddCostBreakdownHeaderLabel(costBreakdown.tag, costBreakdown.description, rightColumnCostBreakdownLabelLeftOffset, indexRightColumn, false, false, !equipmentAndFixtures, equipmentAndFixtures);

                AddCostBreakdownAmountLabel(costBreakdown.amount, rightColumnCostBreakdownAmountLabelLeftOffset, indexRightColumn, !equipmentAndFixtures, equipmentAndFixtures);

                index++;
            }

            // Only the content below the additional-features section is moved here; the section
            // header itself was placed by AdjustBelowCostBreakdowns.
            AdjustBelowAdditionalFeaturesCostBreakdowns();
        }

        private void ResetCostBreakdownHeaders()
        {
            DisplayAdditionalFeaturesCostBreakdowns = false;
            DisplayEquipmentFixturesCostBreakdowns = false;

            if (IsCommercial == true)
            {
                _lblCostBreakdownAdditionalFeaturesHeader.Text = COST_BD_FOR_AF_HEADER_DEFAULT_TEXT;
            }
            else
            {
                _lblCostBreakdownAdditionalFeaturesHeader.Text = COST_BD_FOR_STF_HEADER_DEFAULT_TEXT;
                _lblCostBreakdownEquipmentFixturesHeader.Text = COST_BD_FOR_FE_HEADER_DEFAULT_TEXT;
            }
        }

        /// <summary>
        /// Resets the row count and shows or hides the whole additional-uses table. This must run
        /// before any rows are added, because it sets the count to zero.
        /// </summary>
        public void SetSecondaryOccupancyHeaders(Boolean secondaryOccupanciesExist)
        {
            SecondaryOccupancyCount = 0;

            _lblSecondaryOccupanciesHeader.Visible = secondaryOccupanciesExist;
            _underlineSecondaryOccupancies.Visible = secondaryOccupanciesExist;
            _secOccColumnHeaderUse.Visible = secondaryOccupanciesExist;
            _secOccColumnHeaderQuality.Visible = secondaryOccupanciesExist;
            _secOccColumnHeaderSF.Visible = secondaryOccupanciesExist;
            _secondaryOccupanciesSFIsInAdditionToTotalSF.Visible = secondaryOccupanciesExist;
            _secOccColumnHeaderAmount.Visible = secondaryOccupanciesExist;

            AdjustBelowSecondaryOccupancies(secondaryOccupanciesExist);
        }

        /// <summary>
        /// Rearranges the structure section for agricultural pages. Primary-use cost takes the
        /// price-per-square-foot slot, price per square foot moves into the perimeter slot, and the
        /// additional-uses table starts below them.
        /// </summary>
        private void SetupForAgricultural()
        {
            // The locations are copied in this order so each slot is read before it is
            // overwritten.
            _lblPrimaryUseCostHeader.Location = this._lblPricePerSquareFootHeader.Location;
            _lblPrimaryUseCost.Location = this._lblPricePerSquareFoot.Location;

            _lblPricePerSquareFootHeader.Location = this._lblPerimeterLengthHeader.Location;
            _lblPricePerSquareFoot.Location = this._lblPerimeterLength.Location;

            _lblSecondaryOccupanciesHeader.Top = this._lblPrimaryUseCost.Bottom + 10;
            _underlineSecondaryOccupancies.Top = this._lblSecondaryOccupanciesHeader.Top + 4;
            _secOccColumnHeaderUse.Top = this._underlineSecondaryOccupancies.Top + TEMP_LABEL_HEIGHT;
            _secOccColumnHeaderQuality.Top = this._secOccColumnHeaderUse.Top;
            _secOccColumnHeaderSF.Top = this._secOccColumnHeaderUse.Top;
            _secOccColumnHeaderAmount.Top = this._secOccColumnHeaderUse.Top;

            // These controls are removed from the panel rather than hidden, so later changes to
            // Visible, such as in LoadNumberOfUnits, cannot bring them back.
            _innerPanel.Controls.Remove(this._lblNumberOfStoriesHeader);
            _innerPanel.Controls.Remove(this._lblNumberOfStories);
            _innerPanel.Controls.Remove(this._lblPerimeterLengthHeader);
            _innerPanel.Controls.Remove(this._lblPerimeterLength);
            _innerPanel.Controls.Remove(this._lblNumberOfUnitsHeader);
            _innerPanel.Controls.Remove(this._lblNumberOfUnits);

            _lblPurposeHeader.Text = XVRS.USECOLON;
            _lblSecondaryOccupanciesHeader.Text = XVRS.ADDITIONAL_USES;
            _lblPrimaryUseCostHeader.Text = XVRS.PRIMARY_USE_COSTCOLON;
        }
        #endregion

        #region Load Data


        /// <summary>
        /// This function gets all the data ready to fill in the controls.
        /// </summary>
        public override void LoadData()
        {
            Boolean isCommercialUse;

            if (_pXVWrit.IsAgricultural)
            {
                isCommercialUse = _pXVData.Settings.AgrUseACV;
            }
            else // CMC
            {
                isCommercialUse = _pXVData.Settings.CmcUseACV;
            }

            // The ACV lines are shown based on the agricultural or commercial ACV setting.
            // Toggling them here changes the layout that
            // AdjustBelowAdditionalFeaturesCostBreakdowns builds later.
            this.ShowACV = isCommercialUse;
            this.ShowAuxiliaryStructures = _pXVData.IsCommercial;

            EstData estData = _pXVData.EstData;

            LoadName(estData);
            LoadAddress(estData);
            LoadDateEntered(estData);
            LoadDateCalculated(estData);
            LoadPricingArea(estData);
            LoadPropertyName(estData);
            LoadPropertyAddress(estData);
            LoadBuildingNumber(estData);
            LoadContact(estData);
            _purposeOrUse = LoadPurpose();
            LoadBuiltIn();
            LoadQuality();
            LoadNumberOfStories();
            LoadNumberOfUnits();
            LoadTotalSquareFeet();
            LoadPerimeterLength();

            XVDoc theXVDoc = _pXVData.NewXVDoc;

            XVSecondaryOccupanciesDoc primarySecondaryOccupancies = theXVDoc.SecondaryOccupancies; 
            Int32 secOccNum = 0;

            LoadSecondaryOccupancies(true, ref secOccNum, primarySecondaryOccupancies);

            LoadCostBreakdownAmounts();
            CalculatePricePerSquareFoot();
            LoadPrimaryOccupancyCost();

            if (_isCommercial)
            {
                XVAuxiliaryStructuresDoc auxiliaryStructures = theXVDoc.AuxiliaryStructures;

                XVAuxiliaryStructureDoc auxiliaryStructure;
                Double total = 0;

                // The auxiliary total is only set when at least one structure exists; otherwise
                // the label keeps its earlier text.
                if (auxiliaryStructures.GetFirst(out auxiliaryStructure))
                {
                    // get total from all auxiliary structures
                    do
                    {
                        total += auxiliaryStructure.Total;
                    } while (auxiliaryStructures.GetNext(ref auxiliaryStructure));

                    SetAuxiliaryStructuresTotal(total);
                }
            }

            // Records this page as the current one and marks the estimate as calculated.
            _pXVData.CurrentPage = (Int16)WinID;
            _pXVData.Calculated = true;
        }

        public override void ClearData()
        {
        }

        /// <summary>
        /// Additional-use rows are only cleared when the picklists are cleared; they are rebuilt by
        /// the next LoadData.
        /// </summary>
        public override void SaveData(Boolean clearPicklists)
        {
            if (clearPicklists == true)
            {
                this.ClearSecondaryOccupancies();
            }
        }

        #endregion

        public override void SetFocus()
        {
            this.Focus();
        }

        public override PageErrorInfo ValidatePage()
        {
            return null;
        }

        #region Private Methods

        private void LoadName(EstData estData2)
        {
            ClientDoc clientDoc = estData2.Client;

            _lblName.Text = clientDoc.Name;
        }

        private void LoadAddress(EstData estData2)
        {
            Ixrerio.Data.ProjDoc.ClientDoc clientDoc = estData2.Client;

            Ixrerio.Data.Contact.AddressDoc addressDoc;

            clientDoc.Addresses.GetPrimary(out addressDoc);

            _lblStreetAddress.Text = addressDoc.Street;
			
			string saCity = addressDoc.City;
			string saState = addressDoc.State;
			string saPostal = addressDoc.Postal;
			
			// The line is left empty when city, state and postal code are all empty, so an empty
			// address does not show a lone ", ".
			if ((saCity.Length == 0 && saState.Length == 0 && saPostal.Length == 0))
				_lblCityStateZip.Text = "";
			else
			{
				string spaceState = " ";
				string commaCity = ", ";
				_lblCityStateZip.Text = addressDoc.City + commaCity + addressDoc.State + spaceState + addressDoc.Postal;
			}
        }

        private void LoadDateEntered(EstData estData2)
        {
            XWDateTime dateEntered = estData2.Adm.DateEntered;

            _lblDateEntered.Text = dateEntered.ToShortDateString();
        }

        private void LoadDateCalculated(EstData estData2)
        {
            Ixrerio.Data.ProjDoc.ProjInfoDoc projInfoDoc = estData2.Info;

            ABSymbolTree3Doc xpertVars = projInfoDoc.XpertVars;

            ABPairSet abPairSet = XVData.GetStandardFilter();

            XWDateTime date = XVData.ReadDate(xpertVars, abPairSet, "DATE_CALCULATED");

            _lblDateCalculated.Text = date.ToShortDateString();
        }

        private void LoadPricingArea(EstData estData2)
        {
            _lblPricingArea.Text = estData2.Prm.PriceList;
        }

        private void LoadPropertyName(EstData estData2)
        {
            Ixrerio.Data.Contact.PropertyContactDoc propertyContactDoc = estData2.Contacts.PropertyContact;

            _lblPropertyName.Text = propertyContactDoc.Name;
        }

        private void LoadPropertyAddress(EstData estData2)
        {
            Ixrerio.Data.ProjDoc.ClientDoc clientDoc = estData2.Client;

            Ixrerio.Data.Contact.AddressDoc addressDoc;

            clientDoc.Addresses.Get("Property", out addressDoc);

            if (addressDoc != null)
            {
                _lblPropertyStreetAddress.Text = addressDoc.Street;

                string spaceState = " ";
                string commaCity = ", ";

                _lblPropertyCityStateZip.Text = addressDoc.City + commaCity + addressDoc.State + spaceState + addressDoc.Postal;
            }
            else
            {
                _lblPropertyStreetAddress.Text = "";
                _lblPropertyCityStateZip.Text = "";
            }
        }

        private void LoadBuildingNumber(EstData estData2)
        {
            Ixrerio.Data.Contact.PropertyContactDoc propertyContactDoc = estData2.Contacts.PropertyContact;

            _lblBuildingNumber.Text = propertyContactDoc.BuildingNumber;
        }

        private void LoadContact(EstData estData2)
        {
            Ixrerio.Data.Contact.PropertyContactDoc propertyContactDoc = estData2.Contacts.PropertyContact;

            _lblContact.Text = propertyContactDoc.Contact;
        }

        private void LoadBuiltIn()
        {
            _lblBuiltIn.Text = _pXVData.YearBuilt.ToString();
        }

        /// <summary>
        /// The commercial page shows Profile in this slot; the agricultural page shows
        /// NumberOfStories; any other page shows 0.
        /// </summary>
        private void LoadNumberOfStories()
        {
            double numberOfStories = 0.0;

            if (_pXVData.IsCommercial == true)
            {
                numberOfStories = _pXVData.Profile;
            }
            else if (_pXVData.IsAgricultural == true)
            {
                numberOfStories = _pXVData.NumberOfStories;
            }

            _lblNumberOfStories.Text = numberOfStories.ToString();
        }

        /// <summary>
        /// Loads the number of Units.
        /// </summary>
        private void LoadNumberOfUnits()
        {
            // Hide Number of Units for Agricultural, RLB or Manufactured. TFS 6036.
            if (_pXVData.IsCommercial == false)
                return;

            XVDataCmc xvDataCmc = _pXVData as XVDataCmc;
            if (xvDataCmc != null)
            {
                if (xvDataCmc.IsNumberOfUnitsUse(_pXVData.PurposeOrUse))
                {
                    _lblNumberOfUnitsHeader.Visible = true;
                    _lblNumberOfUnits.Visible = true;

                    int numberOfUnits = xvDataCmc.NumberOfUnits;
                    string numberOfUnitsString = numberOfUnits.ToString();
                    _lblNumberOfUnits.Text = numberOfUnitsString;
                }
                else
                {
                    // Show Number of Units for "Hotel, Lodge or Guest House" use (or equiv. RLB or Manufactured uses). TFS 4018.
                    _lblNumberOfUnitsHeader.Visible = false;
                    _lblNumberOfUnits.Visible = false;
                }
            }
        }

        private void LoadTotalSquareFeet()
        {
            // Convert.ToInt32 rounds to the nearest whole number, with halves going to the even
            // number, so 1500.5 square feet is shown as "1,500".
            Int32 totalSquareFootage = Convert.ToInt32(_pXVData.TotalSF);
            
            String totalSquareFootageString = totalSquareFootage.ToString("N0");

            _lblTotalSquareFeet.Text = totalSquareFootageString;
        }

        private void LoadPerimeterLength()
        {
            Double perimeterLength = _pXVData.Perimeter;
            String perimeterLengthString = perimeterLength.ToString("N0");


            _lblPerimeterLength.Text = perimeterLengthString;
        }

        /// <summary>
        /// Adds a row for every additional use and recurses into the uses attached to each one. The
        /// shared ref number keeps the rows in sequence across nesting levels. Only the top-level
        /// call sets up the table headers or handles the empty case.
        /// </summary>
        private void LoadSecondaryOccupancies(Boolean isPrimary, ref Int32 number, XVSecondaryOccupanciesDoc secondaryOccupanciesDoc)
        {
            XVSecondaryOccupancyDoc xvSecondaryDoc = new XVSecondaryOccupancyDoc();

            if (secondaryOccupanciesDoc.GetFirst(xvSecondaryDoc) == true)
            {
                if (isPrimary == true)
                {
                    SetSecondaryOccupancyHeaders(true);
                }

                do
                {
                    //  translate as necessary
                    String purpose = _pXVWrit.GetDisplayPurposeDesc(xvSecondaryDoc.PurposeDesc);
                    String quality = xvSecondaryDoc.QualityDesc;

                    Int32 sf = xvSecondaryDoc.SF;

                    // Non-commercial pages show the calculated area instead of the entered area.
                    if (IsCommercial == false)
                    {
                        sf = xvSecondaryDoc.CalculatedSF;
                    }

                    Boolean sfIsInAddition = xvSecondaryDoc.SFIsInAddition;
                    Double amount = xvSecondaryDoc.Subtotal;

                    AddSecondaryOccupancyData(purpose, quality, sf, sfIsInAddition, number, amount);

                    // The counter moves on before the recursive call, so nested uses appear
                    // directly under their parent.
                    number++;

                    if (xvSecondaryDoc.Attached == true)
                    {
                        XVSecondaryOccupanciesDoc additionalSecondaryOccupancyDoc = xvSecondaryDoc.AdditionalOccupanciesUses;

                        LoadSecondaryOccupancies(false, ref number, additionalSecondaryOccupancyDoc);
                    }
                }
                while (secondaryOccupanciesDoc.GetNext(xvSecondaryDoc, xvSecondaryDoc));

                // Runs again after every nested level; the last run, at the top level, sets the
                // final layout.
                AdjustBelowSecondaryOccupancies(true);
            }
            else
            {
                if (isPrimary == true)
                {
                    SetSecondaryOccupancyHeaders(false);

                    AdjustBelowSecondaryOccupancies(false);
                }
            }
        }

        /// <summary>
        /// Rebuilds the breakdown list from the subtotal group descriptions in their given order,
        /// so parent tags are added before their children and the roll-up in AddCostBreakdown
        /// reaches them.
        /// </summary>
        private void LoadCostBreakdownAmounts()
        {
            ClearCostBreakdowns();

            Questions questions = (Questions)_pXVData.GetSubtotalGrpDescArray();
                
            Int32 count = questions.Count;

            for (int i = 0; i < count; i++)
            {
                String tag = questions[i].Tag;

                Double amount = _pXVData.GetCostBreakdown(tag);

                String description = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);

                AddCostBreakdown(tag, description, amount);
            }

            InitializeCostBreakdowns();
        }

        /// <summary>
        /// Price per square foot is the final valuation divided by the total area including
        /// additional uses. For example, 250000 over 2000 square feet shows "$125.00" under a US
        /// culture.
        /// </summary>
        private void CalculatePricePerSquareFoot()
        {
             double finalValuation = _pXVData.FinalValuation;
             XVDoc theXVDoc = _pXVData.NewXVDoc;
             XVSecondaryOccupanciesDoc primarySecondaryOccupancies = theXVDoc.SecondaryOccupancies; 
             double totalSF = _pXVData.TotalSF;

            _pXVData.GetTotalSFIncludingSecondaryOccupancies(primarySecondaryOccupancies, ref totalSF);          

            double pricePerSquareFootDouble = finalValuation / totalSF;
            String pricePerSquareFoot = pricePerSquareFootDouble.ToString("c2");

            _lblPricePerSquareFoot.Text = pricePerSquareFoot;

            // The dagger marks the total as the amount the disclaimer below it refers to.
            String total = finalValuation.ToString("c2") + "†";

            _lblTotal.Text = total;

            Double finalACVValuation = _pXVData.FinalACVValuation;
            String acvTotal = finalACVValuation.ToString("c2");

            _lblACVTotal.Text = acvTotal;
        }

        private void LoadPrimaryOccupancyCost()
        {
            Double primaryOccupancySubTotal = _pXVData.PrimaryOccupancySubTotal;

            _lblPrimaryUseCost.Text = primaryOccupancySubTotal.ToString("c2");
        }

        /// <summary>
        /// The subtotal descriptions and estimate data are written out first so the printed report
        /// matches what the page shows.
        /// </summary>
        public void HandlePrintButtonClicked()
        {      
            // get write to the xpert vars in data repository
            _pXVData.WriteSubTotalDescriptions();

            // (no cleanup should be necessary)
            // if necessary, perform print
            _pXVData.WriteToEstData();

            Core.Interface.ITables.IReportTemplate reportNode = _pXVData.Xm8Tables.Core.ReportTemplate;
            reportNode.Profile = _pXVData.ProfileCode;

#if false // PrintForm (the report print dialog) is in no part; 093's WPF PrintFormView prints instead (XVWriter.ShowPrintForm).
            using (PrintForm printForm = new PrintForm())
            {
                printForm.Initialize(_pXVData.EstData, reportNode);
                printForm.ShowDialog(_pXVWrit);
            }
#else
            _pXVWrit.ShowPrintForm(_pXVData.EstData);
#endif
        }

        /// <summary>
        /// Builds a list with the primary structure first, followed by every attached additional
        /// use, and passes it to the depreciation dialog. On OK it writes the results back,
        /// recalculates and reloads the page.
        /// </summary>
        public void HandleModifyACVButtonClicked()
        {
            List<ACVItemInfo> acvItemInfos = new List<ACVItemInfo>();

            Boolean depreciateMaterialsOnly = _pXVData.DepreciateMaterialsOnly;
            Boolean depreciateOverheadAndProfit = _pXVData.DepreciateOverheadAndProfit;
            Boolean useCondition = _pXVData.Settings.CmcUseCondition;
            Boolean useEffectiveAge = _pXVData.Settings.CmcUseEffectiveAge;
            Boolean usePercentage = _pXVData.Settings.CmcUsePercentageACV;
            Boolean useStraightLine = _pXVData.Settings.CmcUseStraightLine;
            Double maximumDepreciationPercentage = _pXVData.Settings.CmcMaximumDepreciationPercentage;

            // The commercial settings are used by default and are replaced with the agricultural
            // ones when the writer is agricultural.
            if (_pXVWrit.IsAgricultural)
            {
                useCondition = _pXVData.Settings.AgrUseCondition;
                useEffectiveAge = _pXVData.Settings.AgrUseEffectiveAge;
                usePercentage = _pXVData.Settings.AgrUsePercentageACV;
                useStraightLine = _pXVData.Settings.AgrUseStraightLine;
                maximumDepreciationPercentage = _pXVData.Settings.AgrMaximumDepreciationPercentage;
            }

            Int32 yearBuilt = _pXVData.YearBuilt;
            Boolean isAgricultural = _pXVData.IsAgricultural;
            Boolean isCommercial = _pXVData.IsCommercial;
            Boolean isCondoBWI = _pXVData.IsCondoBWI;
            Boolean isResidential = _pXVData.IsResidential;
            String purposeOrUse = _purposeOrUse;

            ACVItemInfo acvItemInfo = new ACVItemInfo();

            acvItemInfo.ActualAge = _pXVData.ACVActualAge;
            acvItemInfo.ACVBasedOn = (_pXVData.ACVBasedOnAge == true ? ACVType.AgeOfStructure : ACVType.Percentage);
            Double condition = _pXVData.ACVCondition;
            acvItemInfo.ACVCondition = condition;
            acvItemInfo.EffectiveAge = _pXVData.ACVEffectiveAge;
            acvItemInfo.IsAgricultural = isAgricultural;
            acvItemInfo.IsCommercial = isCommercial;
            acvItemInfo.IsCondoBareWallsIn = isCondoBWI;
            acvItemInfo.IsResidential = isResidential;
            // Nth 0 with IsPrimary marks the main structure; additional uses carry their own
            // Number so their results can be found again in the tree.
            acvItemInfo.IsPrimary = true;
            acvItemInfo.Nth = 0;
            acvItemInfo.Percentage = _pXVData.ACVPercentage;
            acvItemInfo.PurposeUse = purposeOrUse;
            acvItemInfo.UseCondition = useCondition;
            acvItemInfo.UseEffectiveAge = useEffectiveAge;
            acvItemInfo.UsePercentage = usePercentage;
            acvItemInfo.YearBuilt = yearBuilt;

            acvItemInfos.Add(acvItemInfo);

            XVDoc theXVDoc = _pXVData.NewXVDoc;
            XVSecondaryOccupanciesDoc primarySecondaryOccupancies = theXVDoc.SecondaryOccupancies;

            LoadACVAdditionalUses(primarySecondaryOccupancies, isAgricultural, isCommercial, isCondoBWI, isResidential, useCondition, useEffectiveAge, usePercentage, acvItemInfos);


            using (ACVModule acvModule = new ACVModule())
            {
                //setup the ACV Module to NOT save x.x.i.ini information just entered.
                bool isReadOnly = _pXVWrit.GetAccess() == Ixrerio.Data.Access.AccessType.CREATE_UPDATE ||  // if create / update
                    _pXVWrit.GetAccess() == Ixrerio.Data.Access.AccessType.NONE;  // OR nothing is opened return to save to x.x.i.ini

                if (DialogResult.OK == acvModule.ShowDialog(this, acvItemInfos, ref depreciateMaterialsOnly, ref depreciateOverheadAndProfit, useStraightLine, maximumDepreciationPercentage, isReadOnly))
                {
                    Int32 count = acvItemInfos.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        ACVItemInfo itemInfo = acvItemInfos[i];

                        // Entry 0 is always the primary structure because it was added first; the
                        // other entries are stored in the matching additional use.
                        if (i == 0)
                        {
                            if (itemInfo.ACVBasedOn == ACVType.Percentage)
                            {
                                _pXVData.ACVBasedOnAge = false;
                            }
                            else
                            {
                                // The year built is only stored when depreciation is based on age;
                                // the percentage path leaves it as it was.
                                _pXVData.PutYearBuilt(itemInfo.YearBuilt);
                                _pXVData.ACVBasedOnAge = true;
                            }
                            
                            _pXVData.ACVCondition = itemInfo.ACVCondition;
                            _pXVData.ACVActualAge = itemInfo.ActualAge;
                            _pXVData.ACVEffectiveAge = itemInfo.EffectiveAge;
                            _pXVData.ACVEffectiveAgeEdited = itemInfo.EffectiveAgeEdited;
                            _pXVData.ACVPercentage = itemInfo.Percentage;
                        }
                        else
                        {
                            XVDoc theXVDoc2 = _pXVData.NewXVDoc;
                            XVSecondaryOccupanciesDoc primarySecondaryOccupancies2 = theXVDoc2.SecondaryOccupancies;

                            SaveACVForSecondaryOccupancies(primarySecondaryOccupancies2, itemInfo);
                        }
                    }

                    _pXVData.DepreciateMaterialsOnly = depreciateMaterialsOnly;
                    _pXVData.DepreciateOverheadAndProfit = depreciateOverheadAndProfit;
                    // Materials and taxes are always depreciated. Non-material items follow the
                    // "materials only" choice, and add-ons follow the overhead-and-profit choice.
                    _pXVData.EstData.Prm.IsDepreciateMaterial = true;
                    _pXVData.EstData.Prm.IsDepreciateTaxes = true;

                    if (depreciateMaterialsOnly)
                    {
                        _pXVData.EstData.Prm.IsDepreciateNonMaterial = false;
                    }
                    else
                    {
                        _pXVData.EstData.Prm.IsDepreciateNonMaterial = true;
                    }

                    _pXVData.EstData.Prm.IsDepreciateAddOns = depreciateOverheadAndProfit;

                    // The valuation is recalculated before LoadData so the page shows the new ACV
                    // figures.
                    _pXVWrit.CalculateFinalValuation();

                    LoadData();
                }
            }
        }

        /// <summary>
        /// Searches for the additional use whose position matches Nth at this level. If none
        /// matches, it searches every attached list below, depth first, and applies the values to
        /// the first match.
        /// </summary>
        private void SaveACVForSecondaryOccupancies(XVSecondaryOccupanciesDoc secondaryOccupancies, ACVItemInfo acvItemInfo)
        {
            XVSecondaryOccupancyDoc secondaryOccupancy = new XVSecondaryOccupancyDoc();

            Int32 nth = acvItemInfo.Nth;
            Boolean found = secondaryOccupancies.GetByNth(nth, secondaryOccupancy);

            if (found)
            {
                if (acvItemInfo.ACVBasedOn == ACVType.Percentage)
                {
                    secondaryOccupancy.ACVBasedOnAge = false;
                }
                else
                {
                    secondaryOccupancy.YearBuilt = acvItemInfo.YearBuilt;
                    secondaryOccupancy.ACVBasedOnAge = true;
                }

                secondaryOccupancy.ACVCondition = acvItemInfo.ACVCondition;
                secondaryOccupancy.ACVActualAge = acvItemInfo.ActualAge;
                secondaryOccupancy.ACVEffectiveAge = acvItemInfo.EffectiveAge;
                secondaryOccupancy.ACVEffectiveAgeEdited = acvItemInfo.EffectiveAgeEdited;
                secondaryOccupancy.ACVPercentage = acvItemInfo.Percentage;
            }
            else
            {
                Boolean goOn = secondaryOccupancies.GetFirst(secondaryOccupancy);

                if (goOn)
                {
                    do
                    {
                        XVSecondaryOccupanciesDoc additionalSecondaryOccupancies = secondaryOccupancy.AdditionalOccupanciesUses;

                        SaveACVForSecondaryOccupancies(additionalSecondaryOccupancies, acvItemInfo);
                    }
                    while (secondaryOccupancies.GetNext(secondaryOccupancy, secondaryOccupancy));
                }
            }
        }

        /// <summary>
        /// Only uses marked Attached are collected, and only from this level; nested lists are not
        /// visited here.
        /// </summary>
        private void LoadACVAdditionalUses(XVSecondaryOccupanciesDoc secondaryOccupanciesDoc, Boolean isAgricultural, Boolean isCommercial, Boolean isCondoBareWallsIn, Boolean isResidential, Boolean useCondition, Boolean useEffectiveAge, Boolean usePercentage, List<ACVItemInfo> acvItems)
        {
            XVSecondaryOccupancyDoc xvSecondaryDoc = new XVSecondaryOccupancyDoc();

            if (secondaryOccupanciesDoc.GetFirst(xvSecondaryDoc) == true)
            {
                do
                {
                    if (xvSecondaryDoc.Attached == true)
                    {
                        ACVItemInfo acvItemInfo = new ACVItemInfo();

                        acvItemInfo.ActualAge = xvSecondaryDoc.ACVActualAge;
                        acvItemInfo.ACVBasedOn = (xvSecondaryDoc.ACVBasedOnAge == true ? ACVType.AgeOfStructure : ACVType.Percentage);
                        Double condition = xvSecondaryDoc.ACVCondition;
                        acvItemInfo.ACVCondition = condition;
                        acvItemInfo.EffectiveAge = xvSecondaryDoc.ACVEffectiveAge;
                        acvItemInfo.IsAgricultural = isAgricultural;
                        acvItemInfo.IsCommercial = isCommercial;
                        acvItemInfo.IsCondoBareWallsIn = isCondoBareWallsIn;
                        acvItemInfo.IsResidential = isResidential;
                        acvItemInfo.IsPrimary = false;
                        acvItemInfo.Nth = xvSecondaryDoc.Number;
                        acvItemInfo.Percentage = xvSecondaryDoc.ACVPercentage;
                        acvItemInfo.PurposeUse = _pXVWrit.GetDisplayPurposeDesc(xvSecondaryDoc.PurposeDesc);
                        acvItemInfo.UseCondition = useCondition;
                        acvItemInfo.UseEffectiveAge = useEffectiveAge;
                        acvItemInfo.UsePercentage = usePercentage;
                        acvItemInfo.YearBuilt = xvSecondaryDoc.YearBuilt;

                        acvItems.Add(acvItemInfo);
                    }
                }
                while (secondaryOccupanciesDoc.GetNext(xvSecondaryDoc, xvSecondaryDoc));
            }
        }

		#region Do Not Report
		
        /// <summary>
        /// Writes the box state straight into the estimate info. This runs again when Initialize
        /// sets Checked.
        /// </summary>
        private void _doNotReport_CheckedChanged(object sender, EventArgs e)
        {                       
            // change the flag button to let the manager know that it has been modified
             _pXVWrit.GetEDPL().ED.Info.DoNotReport = this._doNotReport.Checked;
        }
		
		/// <summary>
		/// The status before the change is saved so the display is refreshed only when an estimate
		/// that was not in progress actually changed.
		/// </summary>
		private void _chgStatus1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
			Ixrerio.Data.ProjDoc.ProjectStatus goodStatus = _pXVWrit.GetEDPL().ED.Info.Status;

            bool wasChanged = _pXVWrit.ChangeStatus();
            if (goodStatus != Ixrerio.Data.ProjDoc.ProjectStatus.InProgress)
            {
                if (wasChanged)
                {
                    RefreshStatus(); 
                }
            }
        }
		#endregion
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Results));
            this._innerPanel = new Panel();
            this._lblNumberOfUnits = new Label();
            this._lblNumberOfUnitsHeader = new Label();
            this._chgStatus1 = new LinkLabel();
            this._status = new Label();
            this._doNotReport = new CheckBox();
            this._lblAuxiliaryStructures = new Label();
            this._lblACVDisclaimer = new Label();
            this._lblACVTotal = new Label();
            this._lblACVTotalHeader = new Label();
            this._lblPrimaryUseCost = new Label();
            this._lblPrimaryUseCostHeader = new Label();
            this._secOccColumnHeaderAmount = new Label();
            this._lblCostBreakdownEquipmentFixturesHeader = new Label();
            this._underlineCostBreakdownEquipmentFixtures = new Label();
            this._lblCostBreakdownAdditionalFeaturesHeader = new Label();
            this._underlineCostBreakdownAdditionalFeatures = new Label();
            this._lblQuality = new Label();
            this._lblQualityHeader = new Label();
            this._secOccColumnHeaderQuality = new Label();
            this._lblSecondaryOccupanciesHeader = new Label();
            this._underlineSecondaryOccupancies = new Label();
            this._lblTotalSquareFeet = new Label();
            this._lblPurpose = new Label();
            this._lblPurposeHeader = new Label();
            this._secondaryOccupanciesSFIsInAdditionToTotalSF = new Label();
            this._secOccColumnHeaderSF = new Label();
            this._secOccColumnHeaderUse = new Label();
            this._lblResultsTitle = new Label();
            this._lblEstimatedReplacementCostHeader = new Label();
            this._underlineERC = new Label();
            this._lblCostBreakdownHeader = new Label();
            this._underlineCost = new Label();
            this._lblProfileInformationHeader = new Label();
            this._underlineProfile = new Label();
            this._lblPropertyInformationHeader = new Label();
            this._underlineProperty = new Label();
            this._lblAdministrativeInformationHeader = new Label();
            this._underlineAdmin = new Label();
            this._lblBigDisclaimer = new Label();
            this._lblPricePerSquareFoot = new Label();
            this._lblTotalSquareFeetHeader = new Label();
            this._lblPerimeterLength = new Label();
            this._lblPerimeterLengthHeader = new Label();
            this._lblNumberOfStoriesHeader = new Label();
            this._lblNumberOfStories = new Label();
            this._lblContactHeader = new Label();
            this._lblContact = new Label();
            this._lblBuildingNumber = new Label();
            this._lblBuildingNumberHeader = new Label();
            this._lblPropertyName = new Label();
            this._lblPropertyNameHeader = new Label();
            this._lblPropertyStreetAddressHeader = new Label();
            this._lblPropertyCityStateZipHeader = new Label();
            this._lblPropertyStreetAddress = new Label();
            this._lblPropertyCityStateZip = new Label();
            this._lblPricePerSquareFootHeader = new Label();
            this._lblDisclaimer = new Label();
            this._lblTotal = new Label();
            this._lblPricingArea = new Label();
            this._lblDateCalculated = new Label();
            this._lblDateEntered = new Label();
            this._lblName = new Label();
            this._lblNameHeader = new Label();
            this._lblPricingAreaHeader = new Label();
            this._lblStreetAddressHeader = new Label();
            this._lblDateCalculatedHeader = new Label();
            this._lblDateEnteredHeader = new Label();
            this._lblCityStateZipHeader = new Label();
            this._lblBuiltInHeader = new Label();
            this._lblStreetAddress = new Label();
            this._lblCityStateZip = new Label();
            this._lblBuiltIn = new Label();
            this._lblTotalHeader = new Label();
            this._innerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _innerPanel
            // 
            this._innerPanel.Controls.Add(this._lblNumberOfUnits);
            this._innerPanel.Controls.Add(this._lblNumberOfUnitsHeader);
            this._innerPanel.Controls.Add(this._chgStatus1);
            this._innerPanel.Controls.Add(this._status);
            this._innerPanel.Controls.Add(this._doNotReport);
            this._innerPanel.Controls.Add(this._lblAuxiliaryStructures);
            this._innerPanel.Controls.Add(this._lblACVDisclaimer);
            this._innerPanel.Controls.Add(this._lblACVTotal);
            this._innerPanel.Controls.Add(this._lblACVTotalHeader);
            this._innerPanel.Controls.Add(this._lblPrimaryUseCost);
            this._innerPanel.Controls.Add(this._lblPrimaryUseCostHeader);
            this._innerPanel.Controls.Add(this._secOccColumnHeaderAmount);
            this._innerPanel.Controls.Add(this._lblCostBreakdownEquipmentFixturesHeader);
            this._innerPanel.Controls.Add(this._underlineCostBreakdownEquipmentFixtures);
            this._innerPanel.Controls.Add(this._lblCostBreakdownAdditionalFeaturesHeader);
            this._innerPanel.Controls.Add(this._underlineCostBreakdownAdditionalFeatures);
            this._innerPanel.Controls.Add(this._lblQuality);
            this._innerPanel.Controls.Add(this._lblQualityHeader);
            this._innerPanel.Controls.Add(this._secOccColumnHeaderQuality);
            this._innerPanel.Controls.Add(this._lblSecondaryOccupanciesHeader);
            this._innerPanel.Controls.Add(this._underlineSecondaryOccupancies);
            this._innerPanel.Controls.Add(this._lblTotalSquareFeet);
            this._innerPanel.Controls.Add(this._lblPurpose);
            this._innerPanel.Controls.Add(this._lblPurposeHeader);
            this._innerPanel.Controls.Add(this._secondaryOccupanciesSFIsInAdditionToTotalSF);
            this._innerPanel.Controls.Add(this._secOccColumnHeaderSF);
            this._innerPanel.Controls.Add(this._secOccColumnHeaderUse);
            this._innerPanel.Controls.Add(this._lblResultsTitle);
            this._innerPanel.Controls.Add(this._lblEstimatedReplacementCostHeader);
            this._innerPanel.Controls.Add(this._underlineERC);
            this._innerPanel.Controls.Add(this._lblCostBreakdownHeader);
            this._innerPanel.Controls.Add(this._underlineCost);
            this._innerPanel.Controls.Add(this._lblProfileInformationHeader);
            this._innerPanel.Controls.Add(this._underlineProfile);
            this._innerPanel.Controls.Add(this._lblPropertyInformationHeader);
            this._innerPanel.Controls.Add(this._underlineProperty);
            this._innerPanel.Controls.Add(this._lblAdministrativeInformationHeader);
            this._innerPanel.Controls.Add(this._underlineAdmin);
            this._innerPanel.Controls.Add(this._lblBigDisclaimer);
            this._innerPanel.Controls.Add(this._lblPricePerSquareFoot);
            this._innerPanel.Controls.Add(this._lblTotalSquareFeetHeader);
            this._innerPanel.Controls.Add(this._lblPerimeterLength);
            this._innerPanel.Controls.Add(this._lblPerimeterLengthHeader);
            this._innerPanel.Controls.Add(this._lblNumberOfStoriesHeader);
            this._innerPanel.Controls.Add(this._lblNumberOfStories);
            this._innerPanel.Controls.Add(this._lblContactHeader);
            this._innerPanel.Controls.Add(this._lblContact);
            this._innerPanel.Controls.Add(this._lblBuildingNumber);
            this._innerPanel.Controls.Add(this._lblBuildingNumberHeader);
            this._innerPanel.Controls.Add(this._lblPropertyName);
            this._innerPanel.Controls.Add(this._lblPropertyNameHeader);
            this._innerPanel.Controls.Add(this._lblPropertyStreetAddressHeader);
            this._innerPanel.Controls.Add(this._lblPropertyCityStateZipHeader);
            this._innerPanel.Controls.Add(this._lblPropertyStreetAddress);
            this._innerPanel.Controls.Add(this._lblPropertyCityStateZip);
            this._innerPanel.Controls.Add(this._lblPricePerSquareFootHeader);
            this._innerPanel.Controls.Add(this._lblDisclaimer);
            this._innerPanel.Controls.Add(this._lblTotal);
            this._innerPanel.Controls.Add(this._lblPricingArea);
            this._innerPanel.Controls.Add(this._lblDateCalculated);
            this._innerPanel.Controls.Add(this._lblDateEntered);
            this._innerPanel.Controls.Add(this._lblName);
            this._innerPanel.Controls.Add(this._lblNameHeader);
            this._innerPanel.Controls.Add(this._lblPricingAreaHeader);
            this._innerPanel.Controls.Add(this._lblStreetAddressHeader);
            this._innerPanel.Controls.Add(this._lblDateCalculatedHeader);
            this._innerPanel.Controls.Add(this._lblDateEnteredHeader);
            this._innerPanel.Controls.Add(this._lblCityStateZipHeader);
            this._innerPanel.Controls.Add(this._lblBuiltInHeader);
            this._innerPanel.Controls.Add(this._lblStreetAddress);
            this._innerPanel.Controls.Add(this._lblCityStateZip);
            this._innerPanel.Controls.Add(this._lblBuiltIn);
            this._innerPanel.Controls.Add(this._lblTotalHeader);
            this._innerPanel.Location = new Point(0, 0);
            this._innerPanel.Name = "_innerPanel";
            this._innerPanel.Size = new Size(713, 776);
            this._innerPanel.TabIndex = 1;
            // 
            // _lblNumberOfUnits
            // 
            this._lblNumberOfUnits.BackColor = Color.White;
            this._lblNumberOfUnits.FlatStyle = FlatStyle.System;
            this._lblNumberOfUnits.Location = new Point(175, 300);
            this._lblNumberOfUnits.Name = "_lblNumberOfUnits";
            this._lblNumberOfUnits.Size = new Size(136, 16);
            this._lblNumberOfUnits.TabIndex = 146;
            // 
            // _lblNumberOfUnitsHeader
            // 
            this._lblNumberOfUnitsHeader.BackColor = Color.White;
            this._lblNumberOfUnitsHeader.FlatStyle = FlatStyle.System;
            this._lblNumberOfUnitsHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblNumberOfUnitsHeader.Location = new Point(15, 300);
            this._lblNumberOfUnitsHeader.Name = "_lblNumberOfUnitsHeader";
            this._lblNumberOfUnitsHeader.Size = new Size(160, 16);
            this._lblNumberOfUnitsHeader.TabIndex = 145;
            this._lblNumberOfUnitsHeader.Text = "Number of Units:";
            // 
            // _chgStatus1
            // 
            this._chgStatus1.Location = new Point(16, 50);
            this._chgStatus1.Name = "_chgStatus1";
            this._chgStatus1.Size = new Size(604, 16);
            this._chgStatus1.TabIndex = 144;
            this._chgStatus1.TabStop = true;
            this._chgStatus1.Text = "Change Status";
            this._chgStatus1.LinkClicked += new LinkLabelLinkClickedEventHandler(this._chgStatus1_LinkClicked);
            // 
            // _status
            // 
            this._status.Anchor = AnchorStyles.Top;
            this._status.FlatStyle = FlatStyle.System;
            this._status.ForeColor = Color.Black;
            this._status.Location = new Point(243, 30);
            this._status.Name = "_status";
            this._status.Size = new Size(232, 16);
            this._status.TabIndex = 143;
            this._status.Text = "In Progress";
            this._status.TextAlign = ContentAlignment.TopCenter;
            this._status.UseMnemonic = false;
            // 
            // _doNotReport
            // 
            this._doNotReport.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this._doNotReport.AutoSize = true;
            this._doNotReport.Location = new Point(602, 30);
            this._doNotReport.Name = "_doNotReport";
            this._doNotReport.Size = new Size(85, 17);
            this._doNotReport.TabIndex = 142;
            this._doNotReport.Text = "Record Only";
            this._doNotReport.UseVisualStyleBackColor = true;
            this._doNotReport.CheckedChanged += new EventHandler(this._doNotReport_CheckedChanged);
            // 
            // _lblAuxiliaryStructures
            // 
            this._lblAuxiliaryStructures.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblAuxiliaryStructures.Location = new Point(208, 574);
            this._lblAuxiliaryStructures.Name = "_lblAuxiliaryStructures";
            this._lblAuxiliaryStructures.Size = new Size(360, 23);
            this._lblAuxiliaryStructures.TabIndex = 138;
            this._lblAuxiliaryStructures.Text = "Auxiliary Structures Total:";
            // 
            // _lblACVDisclaimer
            // 
            this._lblACVDisclaimer.BackColor = Color.Transparent;
            this._lblACVDisclaimer.Location = new Point(106, 541);
            this._lblACVDisclaimer.Name = "_lblACVDisclaimer";
            this._lblACVDisclaimer.Size = new Size(501, 16);
            this._lblACVDisclaimer.TabIndex = 137;
            this._lblACVDisclaimer.Text = "(Actual Cash Value equals replacement cost less depreciation)";
            this._lblACVDisclaimer.TextAlign = ContentAlignment.TopCenter;
            // 
            // _lblACVTotal
            // 
            this._lblACVTotal.BackColor = Color.Transparent;
            this._lblACVTotal.Font = new Font("Tahoma", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblACVTotal.ForeColor = SystemColors.ActiveCaption;
            this._lblACVTotal.Location = new Point(328, 509);
            this._lblACVTotal.Name = "_lblACVTotal";
            this._lblACVTotal.Size = new Size(208, 24);
            this._lblACVTotal.TabIndex = 136;
            this._lblACVTotal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _lblACVTotalHeader
            // 
            this._lblACVTotalHeader.BackColor = Color.Transparent;
            this._lblACVTotalHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblACVTotalHeader.Location = new Point(145, 517);
            this._lblACVTotalHeader.Name = "_lblACVTotalHeader";
            this._lblACVTotalHeader.Size = new Size(175, 16);
            this._lblACVTotalHeader.TabIndex = 135;
            this._lblACVTotalHeader.Text = "Actual Cash Value:";
            this._lblACVTotalHeader.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblPrimaryUseCost
            // 
            this._lblPrimaryUseCost.BackColor = Color.White;
            this._lblPrimaryUseCost.FlatStyle = FlatStyle.System;
            this._lblPrimaryUseCost.Location = new Point(559, 300);
            this._lblPrimaryUseCost.Name = "_lblPrimaryUseCost";
            this._lblPrimaryUseCost.Size = new Size(128, 16);
            this._lblPrimaryUseCost.TabIndex = 134;
            // 
            // _lblPrimaryUseCostHeader
            // 
            this._lblPrimaryUseCostHeader.BackColor = Color.White;
            this._lblPrimaryUseCostHeader.FlatStyle = FlatStyle.System;
            this._lblPrimaryUseCostHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblPrimaryUseCostHeader.Location = new Point(407, 300);
            this._lblPrimaryUseCostHeader.Name = "_lblPrimaryUseCostHeader";
            this._lblPrimaryUseCostHeader.Size = new Size(152, 29);
            this._lblPrimaryUseCostHeader.TabIndex = 133;
            this._lblPrimaryUseCostHeader.Text = "Primary Occupancy Cost:";
            // 
            // _secOccColumnHeaderAmount
            // 
            this._secOccColumnHeaderAmount.BackColor = Color.Transparent;
            this._secOccColumnHeaderAmount.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._secOccColumnHeaderAmount.Location = new Point(535, 339);
            this._secOccColumnHeaderAmount.Name = "_secOccColumnHeaderAmount";
            this._secOccColumnHeaderAmount.Size = new Size(96, 16);
            this._secOccColumnHeaderAmount.TabIndex = 132;
            this._secOccColumnHeaderAmount.Text = "Amount";
            this._secOccColumnHeaderAmount.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblCostBreakdownEquipmentFixturesHeader
            // 
            this._lblCostBreakdownEquipmentFixturesHeader.BackColor = Color.Transparent;
            this._lblCostBreakdownEquipmentFixturesHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblCostBreakdownEquipmentFixturesHeader.ForeColor = SystemColors.ActiveCaption;
            this._lblCostBreakdownEquipmentFixturesHeader.Location = new Point(15, 747);
            this._lblCostBreakdownEquipmentFixturesHeader.Name = "_lblCostBreakdownEquipmentFixturesHeader";
            this._lblCostBreakdownEquipmentFixturesHeader.Size = new Size(496, 16);
            this._lblCostBreakdownEquipmentFixturesHeader.TabIndex = 130;
            this._lblCostBreakdownEquipmentFixturesHeader.Text = "Cost Breakdown for Equipments && Fixtures:";
            this._lblCostBreakdownEquipmentFixturesHeader.Visible = false;
            // 
            // _underlineCostBreakdownEquipmentFixtures
            // 
            this._underlineCostBreakdownEquipmentFixtures.BackColor = Color.Transparent;
            this._underlineCostBreakdownEquipmentFixtures.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._underlineCostBreakdownEquipmentFixtures.ForeColor = SystemColors.ActiveCaption;
            this._underlineCostBreakdownEquipmentFixtures.Location = new Point(15, 755);
            this._underlineCostBreakdownEquipmentFixtures.Name = "_underlineCostBreakdownEquipmentFixtures";
            this._underlineCostBreakdownEquipmentFixtures.Size = new Size(682, 16);
            this._underlineCostBreakdownEquipmentFixtures.TabIndex = 131;
            this._underlineCostBreakdownEquipmentFixtures.Text = "______________________________________________________________________________________________________";
            this._underlineCostBreakdownEquipmentFixtures.Visible = false;
            // 
            // _lblCostBreakdownAdditionalFeaturesHeader
            // 
            this._lblCostBreakdownAdditionalFeaturesHeader.BackColor = Color.Transparent;
            this._lblCostBreakdownAdditionalFeaturesHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblCostBreakdownAdditionalFeaturesHeader.ForeColor = SystemColors.ActiveCaption;
            this._lblCostBreakdownAdditionalFeaturesHeader.Location = new Point(15, 715);
            this._lblCostBreakdownAdditionalFeaturesHeader.Name = "_lblCostBreakdownAdditionalFeaturesHeader";
            this._lblCostBreakdownAdditionalFeaturesHeader.Size = new Size(496, 16);
            this._lblCostBreakdownAdditionalFeaturesHeader.TabIndex = 128;
            this._lblCostBreakdownAdditionalFeaturesHeader.Text = "Cost Breakdown for Additional Features:";
            this._lblCostBreakdownAdditionalFeaturesHeader.Visible = false;
            // 
            // _underlineCostBreakdownAdditionalFeatures
            // 
            this._underlineCostBreakdownAdditionalFeatures.BackColor = Color.Transparent;
            this._underlineCostBreakdownAdditionalFeatures.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._underlineCostBreakdownAdditionalFeatures.ForeColor = SystemColors.ActiveCaption;
            this._underlineCostBreakdownAdditionalFeatures.Location = new Point(15, 723);
            this._underlineCostBreakdownAdditionalFeatures.Name = "_underlineCostBreakdownAdditionalFeatures";
            this._underlineCostBreakdownAdditionalFeatures.Size = new Size(682, 16);
            this._underlineCostBreakdownAdditionalFeatures.TabIndex = 129;
            this._underlineCostBreakdownAdditionalFeatures.Text = "______________________________________________________________________________________________________";
            this._underlineCostBreakdownAdditionalFeatures.Visible = false;
            // 
            // _lblQuality
            // 
            this._lblQuality.BackColor = Color.White;
            this._lblQuality.FlatStyle = FlatStyle.System;
            this._lblQuality.Location = new Point(175, 268);
            this._lblQuality.Name = "_lblQuality";
            this._lblQuality.Size = new Size(136, 16);
            this._lblQuality.TabIndex = 127;
            // 
            // _lblQualityHeader
            // 
            this._lblQualityHeader.BackColor = Color.White;
            this._lblQualityHeader.FlatStyle = FlatStyle.System;
            this._lblQualityHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblQualityHeader.Location = new Point(15, 268);
            this._lblQualityHeader.Name = "_lblQualityHeader";
            this._lblQualityHeader.Size = new Size(160, 16);
            this._lblQualityHeader.TabIndex = 126;
            this._lblQualityHeader.Text = "Quality:";
            // 
            // _secOccColumnHeaderQuality
            // 
            this._secOccColumnHeaderQuality.BackColor = Color.Transparent;
            this._secOccColumnHeaderQuality.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._secOccColumnHeaderQuality.Location = new Point(231, 339);
            this._secOccColumnHeaderQuality.Name = "_secOccColumnHeaderQuality";
            this._secOccColumnHeaderQuality.Size = new Size(90, 16);
            this._secOccColumnHeaderQuality.TabIndex = 125;
            this._secOccColumnHeaderQuality.Text = "Quality";
            // 
            // _lblSecondaryOccupanciesHeader
            // 
            this._lblSecondaryOccupanciesHeader.BackColor = Color.Transparent;
            this._lblSecondaryOccupanciesHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblSecondaryOccupanciesHeader.ForeColor = SystemColors.ActiveCaption;
            this._lblSecondaryOccupanciesHeader.Location = new Point(15, 319);
            this._lblSecondaryOccupanciesHeader.Name = "_lblSecondaryOccupanciesHeader";
            this._lblSecondaryOccupanciesHeader.Size = new Size(256, 16);
            this._lblSecondaryOccupanciesHeader.TabIndex = 123;
            this._lblSecondaryOccupanciesHeader.Text = "Additional Occupancies";
            // 
            // _underlineSecondaryOccupancies
            // 
            this._underlineSecondaryOccupancies.BackColor = Color.Transparent;
            this._underlineSecondaryOccupancies.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._underlineSecondaryOccupancies.ForeColor = SystemColors.ActiveCaption;
            this._underlineSecondaryOccupancies.Location = new Point(15, 323);
            this._underlineSecondaryOccupancies.Name = "_underlineSecondaryOccupancies";
            this._underlineSecondaryOccupancies.Size = new Size(682, 16);
            this._underlineSecondaryOccupancies.TabIndex = 124;
            this._underlineSecondaryOccupancies.Text = "______________________________________________________________________________________________________";
            // 
            // _lblTotalSquareFeet
            // 
            this._lblTotalSquareFeet.BackColor = Color.White;
            this._lblTotalSquareFeet.FlatStyle = FlatStyle.System;
            this._lblTotalSquareFeet.Location = new Point(559, 252);
            this._lblTotalSquareFeet.Name = "_lblTotalSquareFeet";
            this._lblTotalSquareFeet.Size = new Size(128, 16);
            this._lblTotalSquareFeet.TabIndex = 86;
            // 
            // _lblPurpose
            // 
            this._lblPurpose.BackColor = Color.White;
            this._lblPurpose.FlatStyle = FlatStyle.System;
            this._lblPurpose.Location = new Point(175, 252);
            this._lblPurpose.Name = "_lblPurpose";
            this._lblPurpose.Size = new Size(232, 16);
            this._lblPurpose.TabIndex = 84;
            // 
            // _lblPurposeHeader
            // 
            this._lblPurposeHeader.BackColor = Color.White;
            this._lblPurposeHeader.FlatStyle = FlatStyle.System;
            this._lblPurposeHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblPurposeHeader.Location = new Point(15, 252);
            this._lblPurposeHeader.Name = "_lblPurposeHeader";
            this._lblPurposeHeader.Size = new Size(160, 16);
            this._lblPurposeHeader.TabIndex = 54;
            this._lblPurposeHeader.Text = "Occupancy or Use:";
            // 
            // _secondaryOccupanciesSFIsInAdditionToTotalSF
            // 
            this._secondaryOccupanciesSFIsInAdditionToTotalSF.BackColor = Color.Transparent;
            this._secondaryOccupanciesSFIsInAdditionToTotalSF.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._secondaryOccupanciesSFIsInAdditionToTotalSF.Location = new Point(373, 373);
            this._secondaryOccupanciesSFIsInAdditionToTotalSF.Name = "_secondaryOccupanciesSFIsInAdditionToTotalSF";
            this._secondaryOccupanciesSFIsInAdditionToTotalSF.Size = new Size(337, 16);
            this._secondaryOccupanciesSFIsInAdditionToTotalSF.TabIndex = 122;
            this._secondaryOccupanciesSFIsInAdditionToTotalSF.Text = "    * Square Footage Is In Addition To Total Square Footage";
            // 
            // _secOccColumnHeaderSF
            // 
            this._secOccColumnHeaderSF.BackColor = Color.Transparent;
            this._secOccColumnHeaderSF.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._secOccColumnHeaderSF.Location = new Point(407, 339);
            this._secOccColumnHeaderSF.Name = "_secOccColumnHeaderSF";
            this._secOccColumnHeaderSF.Size = new Size(96, 16);
            this._secOccColumnHeaderSF.TabIndex = 121;
            this._secOccColumnHeaderSF.Text = "Square Footage";
            // 
            // _secOccColumnHeaderUse
            // 
            this._secOccColumnHeaderUse.BackColor = Color.Transparent;
            this._secOccColumnHeaderUse.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._secOccColumnHeaderUse.Location = new Point(15, 339);
            this._secOccColumnHeaderUse.Name = "_secOccColumnHeaderUse";
            this._secOccColumnHeaderUse.Size = new Size(210, 16);
            this._secOccColumnHeaderUse.TabIndex = 120;
            this._secOccColumnHeaderUse.Text = "Use";
            // 
            // _lblResultsTitle
            // 
            this._lblResultsTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this._lblResultsTitle.BackColor = Color.Transparent;
            this._lblResultsTitle.Font = new Font("Tahoma", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblResultsTitle.ForeColor = SystemColors.ActiveCaption;
            this._lblResultsTitle.Location = new Point(193, 0);
            this._lblResultsTitle.Name = "_lblResultsTitle";
            this._lblResultsTitle.Size = new Size(327, 23);
            this._lblResultsTitle.TabIndex = 64;
            this._lblResultsTitle.Text = "Results";
            this._lblResultsTitle.TextAlign = ContentAlignment.TopCenter;
            // 
            // _lblEstimatedReplacementCostHeader
            // 
            this._lblEstimatedReplacementCostHeader.BackColor = Color.Transparent;
            this._lblEstimatedReplacementCostHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblEstimatedReplacementCostHeader.ForeColor = SystemColors.ActiveCaption;
            this._lblEstimatedReplacementCostHeader.Location = new Point(15, 429);
            this._lblEstimatedReplacementCostHeader.Name = "_lblEstimatedReplacementCostHeader";
            this._lblEstimatedReplacementCostHeader.Size = new Size(256, 16);
            this._lblEstimatedReplacementCostHeader.TabIndex = 38;
            this._lblEstimatedReplacementCostHeader.Text = "Estimated Replacement Cost";
            // 
            // _underlineERC
            // 
            this._underlineERC.BackColor = Color.Transparent;
            this._underlineERC.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._underlineERC.ForeColor = SystemColors.ActiveCaption;
            this._underlineERC.Location = new Point(15, 437);
            this._underlineERC.Name = "_underlineERC";
            this._underlineERC.Size = new Size(682, 16);
            this._underlineERC.TabIndex = 117;
            this._underlineERC.Text = "______________________________________________________________________________________________________";
            // 
            // _lblCostBreakdownHeader
            // 
            this._lblCostBreakdownHeader.BackColor = Color.Transparent;
            this._lblCostBreakdownHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblCostBreakdownHeader.ForeColor = SystemColors.ActiveCaption;
            this._lblCostBreakdownHeader.Location = new Point(15, 391);
            this._lblCostBreakdownHeader.Name = "_lblCostBreakdownHeader";
            this._lblCostBreakdownHeader.Size = new Size(256, 16);
            this._lblCostBreakdownHeader.TabIndex = 37;
            this._lblCostBreakdownHeader.Text = "Cost Breakdown";
            // 
            // _underlineCost
            // 
            this._underlineCost.BackColor = Color.Transparent;
            this._underlineCost.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._underlineCost.ForeColor = SystemColors.ActiveCaption;
            this._underlineCost.Location = new Point(15, 397);
            this._underlineCost.Name = "_underlineCost";
            this._underlineCost.Size = new Size(682, 16);
            this._underlineCost.TabIndex = 116;
            this._underlineCost.Text = "______________________________________________________________________________________________________";
            // 
            // _lblProfileInformationHeader
            // 
            this._lblProfileInformationHeader.BackColor = Color.Transparent;
            this._lblProfileInformationHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblProfileInformationHeader.ForeColor = SystemColors.ActiveCaption;
            this._lblProfileInformationHeader.Location = new Point(15, 228);
            this._lblProfileInformationHeader.Name = "_lblProfileInformationHeader";
            this._lblProfileInformationHeader.Size = new Size(256, 16);
            this._lblProfileInformationHeader.TabIndex = 34;
            this._lblProfileInformationHeader.Text = "Structure Information";
            // 
            // _underlineProfile
            // 
            this._underlineProfile.BackColor = Color.Transparent;
            this._underlineProfile.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._underlineProfile.ForeColor = SystemColors.ActiveCaption;
            this._underlineProfile.Location = new Point(15, 232);
            this._underlineProfile.Name = "_underlineProfile";
            this._underlineProfile.Size = new Size(682, 16);
            this._underlineProfile.TabIndex = 115;
            this._underlineProfile.Text = "______________________________________________________________________________________________________";
            // 
            // _lblPropertyInformationHeader
            // 
            this._lblPropertyInformationHeader.BackColor = Color.Transparent;
            this._lblPropertyInformationHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblPropertyInformationHeader.ForeColor = SystemColors.ActiveCaption;
            this._lblPropertyInformationHeader.Location = new Point(15, 147);
            this._lblPropertyInformationHeader.Name = "_lblPropertyInformationHeader";
            this._lblPropertyInformationHeader.Size = new Size(256, 16);
            this._lblPropertyInformationHeader.TabIndex = 92;
            this._lblPropertyInformationHeader.Text = "Property Information";
            // 
            // _underlineProperty
            // 
            this._underlineProperty.BackColor = Color.Transparent;
            this._underlineProperty.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._underlineProperty.ForeColor = SystemColors.ActiveCaption;
            this._underlineProperty.Location = new Point(15, 151);
            this._underlineProperty.Name = "_underlineProperty";
            this._underlineProperty.Size = new Size(682, 16);
            this._underlineProperty.TabIndex = 114;
            this._underlineProperty.Text = "______________________________________________________________________________________________________";
            // 
            // _lblAdministrativeInformationHeader
            // 
            this._lblAdministrativeInformationHeader.BackColor = Color.Transparent;
            this._lblAdministrativeInformationHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblAdministrativeInformationHeader.ForeColor = SystemColors.ActiveCaption;
            this._lblAdministrativeInformationHeader.Location = new Point(15, 69);
            this._lblAdministrativeInformationHeader.Name = "_lblAdministrativeInformationHeader";
            this._lblAdministrativeInformationHeader.Size = new Size(256, 16);
            this._lblAdministrativeInformationHeader.TabIndex = 36;
            this._lblAdministrativeInformationHeader.Text = "Owner Information";
            // 
            // _underlineAdmin
            // 
            this._underlineAdmin.BackColor = Color.Transparent;
            this._underlineAdmin.Font = new Font("Tahoma", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this._underlineAdmin.ForeColor = SystemColors.ActiveCaption;
            this._underlineAdmin.Location = new Point(15, 73);
            this._underlineAdmin.Name = "_underlineAdmin";
            this._underlineAdmin.Size = new Size(682, 16);
            this._underlineAdmin.TabIndex = 113;
            this._underlineAdmin.Text = "______________________________________________________________________________________________________";
            // 
            // _lblBigDisclaimer
            // 
            this._lblBigDisclaimer.BackColor = Color.Transparent;
            this._lblBigDisclaimer.Location = new Point(16, 602);
            this._lblBigDisclaimer.Name = "_lblBigDisclaimer";
            this._lblBigDisclaimer.Size = new Size(681, 96);
            this._lblBigDisclaimer.TabIndex = 112;
            this._lblBigDisclaimer.Text = resources.GetString("_lblBigDisclaimer.Text");
            this._lblBigDisclaimer.TextAlign = ContentAlignment.TopCenter;
            // 
            // _lblPricePerSquareFoot
            // 
            this._lblPricePerSquareFoot.BackColor = Color.White;
            this._lblPricePerSquareFoot.FlatStyle = FlatStyle.System;
            this._lblPricePerSquareFoot.Location = new Point(559, 284);
            this._lblPricePerSquareFoot.Name = "_lblPricePerSquareFoot";
            this._lblPricePerSquareFoot.Size = new Size(128, 16);
            this._lblPricePerSquareFoot.TabIndex = 82;
            // 
            // _lblTotalSquareFeetHeader
            // 
            this._lblTotalSquareFeetHeader.BackColor = Color.White;
            this._lblTotalSquareFeetHeader.FlatStyle = FlatStyle.System;
            this._lblTotalSquareFeetHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblTotalSquareFeetHeader.Location = new Point(407, 252);
            this._lblTotalSquareFeetHeader.Name = "_lblTotalSquareFeetHeader";
            this._lblTotalSquareFeetHeader.Size = new Size(152, 16);
            this._lblTotalSquareFeetHeader.TabIndex = 60;
            this._lblTotalSquareFeetHeader.Text = "Total Square Feet:";
            // 
            // _lblPerimeterLength
            // 
            this._lblPerimeterLength.BackColor = Color.White;
            this._lblPerimeterLength.FlatStyle = FlatStyle.System;
            this._lblPerimeterLength.Location = new Point(559, 268);
            this._lblPerimeterLength.Name = "_lblPerimeterLength";
            this._lblPerimeterLength.Size = new Size(128, 16);
            this._lblPerimeterLength.TabIndex = 106;
            // 
            // _lblPerimeterLengthHeader
            // 
            this._lblPerimeterLengthHeader.BackColor = Color.White;
            this._lblPerimeterLengthHeader.FlatStyle = FlatStyle.System;
            this._lblPerimeterLengthHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblPerimeterLengthHeader.Location = new Point(407, 268);
            this._lblPerimeterLengthHeader.Name = "_lblPerimeterLengthHeader";
            this._lblPerimeterLengthHeader.Size = new Size(152, 16);
            this._lblPerimeterLengthHeader.TabIndex = 105;
            this._lblPerimeterLengthHeader.Text = "Perimeter Length:";
            // 
            // _lblNumberOfStoriesHeader
            // 
            this._lblNumberOfStoriesHeader.BackColor = Color.White;
            this._lblNumberOfStoriesHeader.FlatStyle = FlatStyle.System;
            this._lblNumberOfStoriesHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblNumberOfStoriesHeader.Location = new Point(15, 284);
            this._lblNumberOfStoriesHeader.Name = "_lblNumberOfStoriesHeader";
            this._lblNumberOfStoriesHeader.Size = new Size(160, 16);
            this._lblNumberOfStoriesHeader.TabIndex = 103;
            this._lblNumberOfStoriesHeader.Text = "Number of Stories:";
            // 
            // _lblNumberOfStories
            // 
            this._lblNumberOfStories.BackColor = Color.White;
            this._lblNumberOfStories.FlatStyle = FlatStyle.System;
            this._lblNumberOfStories.Location = new Point(175, 284);
            this._lblNumberOfStories.Name = "_lblNumberOfStories";
            this._lblNumberOfStories.Size = new Size(136, 16);
            this._lblNumberOfStories.TabIndex = 104;
            // 
            // _lblContactHeader
            // 
            this._lblContactHeader.BackColor = Color.White;
            this._lblContactHeader.FlatStyle = FlatStyle.System;
            this._lblContactHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblContactHeader.Location = new Point(391, 187);
            this._lblContactHeader.Name = "_lblContactHeader";
            this._lblContactHeader.Size = new Size(154, 16);
            this._lblContactHeader.TabIndex = 101;
            this._lblContactHeader.Text = "Contact:";
            // 
            // _lblContact
            // 
            this._lblContact.BackColor = Color.White;
            this._lblContact.FlatStyle = FlatStyle.System;
            this._lblContact.Location = new Point(551, 187);
            this._lblContact.Name = "_lblContact";
            this._lblContact.Size = new Size(136, 16);
            this._lblContact.TabIndex = 102;
            // 
            // _lblBuildingNumber
            // 
            this._lblBuildingNumber.BackColor = Color.White;
            this._lblBuildingNumber.FlatStyle = FlatStyle.System;
            this._lblBuildingNumber.Location = new Point(551, 171);
            this._lblBuildingNumber.Name = "_lblBuildingNumber";
            this._lblBuildingNumber.Size = new Size(136, 16);
            this._lblBuildingNumber.TabIndex = 100;
            // 
            // _lblBuildingNumberHeader
            // 
            this._lblBuildingNumberHeader.BackColor = Color.White;
            this._lblBuildingNumberHeader.FlatStyle = FlatStyle.System;
            this._lblBuildingNumberHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblBuildingNumberHeader.Location = new Point(391, 171);
            this._lblBuildingNumberHeader.Name = "_lblBuildingNumberHeader";
            this._lblBuildingNumberHeader.Size = new Size(154, 16);
            this._lblBuildingNumberHeader.TabIndex = 99;
            this._lblBuildingNumberHeader.Text = "Building Number:";
            // 
            // _lblPropertyName
            // 
            this._lblPropertyName.BackColor = Color.White;
            this._lblPropertyName.FlatStyle = FlatStyle.System;
            this._lblPropertyName.Location = new Point(175, 171);
            this._lblPropertyName.Name = "_lblPropertyName";
            this._lblPropertyName.Size = new Size(210, 16);
            this._lblPropertyName.TabIndex = 98;
            // 
            // _lblPropertyNameHeader
            // 
            this._lblPropertyNameHeader.BackColor = Color.White;
            this._lblPropertyNameHeader.FlatStyle = FlatStyle.System;
            this._lblPropertyNameHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblPropertyNameHeader.Location = new Point(15, 171);
            this._lblPropertyNameHeader.Name = "_lblPropertyNameHeader";
            this._lblPropertyNameHeader.Size = new Size(154, 16);
            this._lblPropertyNameHeader.TabIndex = 95;
            this._lblPropertyNameHeader.Text = "Name:";
            // 
            // _lblPropertyStreetAddressHeader
            // 
            this._lblPropertyStreetAddressHeader.BackColor = Color.White;
            this._lblPropertyStreetAddressHeader.FlatStyle = FlatStyle.System;
            this._lblPropertyStreetAddressHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblPropertyStreetAddressHeader.Location = new Point(15, 187);
            this._lblPropertyStreetAddressHeader.Name = "_lblPropertyStreetAddressHeader";
            this._lblPropertyStreetAddressHeader.Size = new Size(154, 16);
            this._lblPropertyStreetAddressHeader.TabIndex = 93;
            this._lblPropertyStreetAddressHeader.Text = "Street Address:";
            // 
            // _lblPropertyCityStateZipHeader
            // 
            this._lblPropertyCityStateZipHeader.BackColor = Color.White;
            this._lblPropertyCityStateZipHeader.FlatStyle = FlatStyle.System;
            this._lblPropertyCityStateZipHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblPropertyCityStateZipHeader.Location = new Point(15, 203);
            this._lblPropertyCityStateZipHeader.Name = "_lblPropertyCityStateZipHeader";
            this._lblPropertyCityStateZipHeader.Size = new Size(154, 16);
            this._lblPropertyCityStateZipHeader.TabIndex = 94;
            this._lblPropertyCityStateZipHeader.Text = "City/St/ZIP:";
            // 
            // _lblPropertyStreetAddress
            // 
            this._lblPropertyStreetAddress.BackColor = Color.White;
            this._lblPropertyStreetAddress.FlatStyle = FlatStyle.System;
            this._lblPropertyStreetAddress.Location = new Point(175, 187);
            this._lblPropertyStreetAddress.Name = "_lblPropertyStreetAddress";
            this._lblPropertyStreetAddress.Size = new Size(210, 16);
            this._lblPropertyStreetAddress.TabIndex = 97;
            // 
            // _lblPropertyCityStateZip
            // 
            this._lblPropertyCityStateZip.BackColor = Color.White;
            this._lblPropertyCityStateZip.FlatStyle = FlatStyle.System;
            this._lblPropertyCityStateZip.Location = new Point(175, 203);
            this._lblPropertyCityStateZip.Name = "_lblPropertyCityStateZip";
            this._lblPropertyCityStateZip.Size = new Size(210, 16);
            this._lblPropertyCityStateZip.TabIndex = 96;
            // 
            // _lblPricePerSquareFootHeader
            // 
            this._lblPricePerSquareFootHeader.BackColor = Color.White;
            this._lblPricePerSquareFootHeader.FlatStyle = FlatStyle.System;
            this._lblPricePerSquareFootHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblPricePerSquareFootHeader.Location = new Point(407, 284);
            this._lblPricePerSquareFootHeader.Name = "_lblPricePerSquareFootHeader";
            this._lblPricePerSquareFootHeader.Size = new Size(163, 16);
            this._lblPricePerSquareFootHeader.TabIndex = 55;
            this._lblPricePerSquareFootHeader.Text = "Price per Square Foot:";
            // 
            // _lblDisclaimer
            // 
            this._lblDisclaimer.BackColor = Color.Transparent;
            this._lblDisclaimer.Location = new Point(12, 493);
            this._lblDisclaimer.Name = "_lblDisclaimer";
            this._lblDisclaimer.Size = new Size(688, 16);
            this._lblDisclaimer.TabIndex = 91;
            this._lblDisclaimer.Text = "(Replacement cost includes all applicable permits, fees, overhead, profit, and sales tax)";
            this._lblDisclaimer.TextAlign = ContentAlignment.TopCenter;
            // 
            // _lblTotal
            // 
            this._lblTotal.BackColor = Color.Transparent;
            this._lblTotal.Font = new Font("Tahoma", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblTotal.ForeColor = SystemColors.ActiveCaption;
            this._lblTotal.Location = new Point(328, 461);
            this._lblTotal.Name = "_lblTotal";
            this._lblTotal.Size = new Size(208, 24);
            this._lblTotal.TabIndex = 90;
            this._lblTotal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _lblPricingArea
            // 
            this._lblPricingArea.BackColor = Color.White;
            this._lblPricingArea.FlatStyle = FlatStyle.System;
            this._lblPricingArea.Location = new Point(551, 125);
            this._lblPricingArea.Name = "_lblPricingArea";
            this._lblPricingArea.Size = new Size(136, 16);
            this._lblPricingArea.TabIndex = 68;
            // 
            // _lblDateCalculated
            // 
            this._lblDateCalculated.BackColor = Color.White;
            this._lblDateCalculated.FlatStyle = FlatStyle.System;
            this._lblDateCalculated.Location = new Point(551, 109);
            this._lblDateCalculated.Name = "_lblDateCalculated";
            this._lblDateCalculated.Size = new Size(136, 16);
            this._lblDateCalculated.TabIndex = 67;
            // 
            // _lblDateEntered
            // 
            this._lblDateEntered.BackColor = Color.White;
            this._lblDateEntered.FlatStyle = FlatStyle.System;
            this._lblDateEntered.Location = new Point(551, 93);
            this._lblDateEntered.Name = "_lblDateEntered";
            this._lblDateEntered.Size = new Size(136, 16);
            this._lblDateEntered.TabIndex = 70;
            // 
            // _lblName
            // 
            this._lblName.BackColor = Color.White;
            this._lblName.FlatStyle = FlatStyle.System;
            this._lblName.Location = new Point(175, 93);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new Size(210, 16);
            this._lblName.TabIndex = 69;
            // 
            // _lblNameHeader
            // 
            this._lblNameHeader.BackColor = Color.White;
            this._lblNameHeader.FlatStyle = FlatStyle.System;
            this._lblNameHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblNameHeader.Location = new Point(15, 93);
            this._lblNameHeader.Name = "_lblNameHeader";
            this._lblNameHeader.Size = new Size(154, 16);
            this._lblNameHeader.TabIndex = 50;
            this._lblNameHeader.Text = "Name:";
            // 
            // _lblPricingAreaHeader
            // 
            this._lblPricingAreaHeader.BackColor = Color.White;
            this._lblPricingAreaHeader.FlatStyle = FlatStyle.System;
            this._lblPricingAreaHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblPricingAreaHeader.Location = new Point(391, 125);
            this._lblPricingAreaHeader.Name = "_lblPricingAreaHeader";
            this._lblPricingAreaHeader.Size = new Size(154, 16);
            this._lblPricingAreaHeader.TabIndex = 51;
            this._lblPricingAreaHeader.Text = "Pricing Area:";
            // 
            // _lblStreetAddressHeader
            // 
            this._lblStreetAddressHeader.BackColor = Color.White;
            this._lblStreetAddressHeader.FlatStyle = FlatStyle.System;
            this._lblStreetAddressHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblStreetAddressHeader.Location = new Point(15, 109);
            this._lblStreetAddressHeader.Name = "_lblStreetAddressHeader";
            this._lblStreetAddressHeader.Size = new Size(154, 16);
            this._lblStreetAddressHeader.TabIndex = 48;
            this._lblStreetAddressHeader.Text = "Street Address:";
            // 
            // _lblDateCalculatedHeader
            // 
            this._lblDateCalculatedHeader.BackColor = Color.White;
            this._lblDateCalculatedHeader.FlatStyle = FlatStyle.System;
            this._lblDateCalculatedHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblDateCalculatedHeader.Location = new Point(391, 109);
            this._lblDateCalculatedHeader.Name = "_lblDateCalculatedHeader";
            this._lblDateCalculatedHeader.Size = new Size(154, 16);
            this._lblDateCalculatedHeader.TabIndex = 49;
            this._lblDateCalculatedHeader.Text = "Date Calculated:";
            // 
            // _lblDateEnteredHeader
            // 
            this._lblDateEnteredHeader.BackColor = Color.White;
            this._lblDateEnteredHeader.FlatStyle = FlatStyle.System;
            this._lblDateEnteredHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblDateEnteredHeader.Location = new Point(391, 93);
            this._lblDateEnteredHeader.Name = "_lblDateEnteredHeader";
            this._lblDateEnteredHeader.Size = new Size(154, 16);
            this._lblDateEnteredHeader.TabIndex = 52;
            this._lblDateEnteredHeader.Text = "Date Entered:";
            // 
            // _lblCityStateZipHeader
            // 
            this._lblCityStateZipHeader.BackColor = Color.White;
            this._lblCityStateZipHeader.FlatStyle = FlatStyle.System;
            this._lblCityStateZipHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblCityStateZipHeader.Location = new Point(15, 125);
            this._lblCityStateZipHeader.Name = "_lblCityStateZipHeader";
            this._lblCityStateZipHeader.Size = new Size(154, 16);
            this._lblCityStateZipHeader.TabIndex = 56;
            this._lblCityStateZipHeader.Text = "City/St/ZIP:";
            // 
            // _lblBuiltInHeader
            // 
            this._lblBuiltInHeader.BackColor = Color.White;
            this._lblBuiltInHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblBuiltInHeader.Location = new Point(15, 268);
            this._lblBuiltInHeader.Name = "_lblBuiltInHeader";
            this._lblBuiltInHeader.Size = new Size(56, 16);
            this._lblBuiltInHeader.TabIndex = 42;
            this._lblBuiltInHeader.Text = "Built In:";
            this._lblBuiltInHeader.Visible = false;
            // 
            // _lblStreetAddress
            // 
            this._lblStreetAddress.BackColor = Color.White;
            this._lblStreetAddress.FlatStyle = FlatStyle.System;
            this._lblStreetAddress.Location = new Point(175, 109);
            this._lblStreetAddress.Name = "_lblStreetAddress";
            this._lblStreetAddress.Size = new Size(210, 16);
            this._lblStreetAddress.TabIndex = 73;
            // 
            // _lblCityStateZip
            // 
            this._lblCityStateZip.BackColor = Color.White;
            this._lblCityStateZip.FlatStyle = FlatStyle.System;
            this._lblCityStateZip.Location = new Point(175, 125);
            this._lblCityStateZip.Name = "_lblCityStateZip";
            this._lblCityStateZip.Size = new Size(210, 16);
            this._lblCityStateZip.TabIndex = 74;
            // 
            // _lblBuiltIn
            // 
            this._lblBuiltIn.BackColor = Color.White;
            this._lblBuiltIn.Location = new Point(175, 268);
            this._lblBuiltIn.Name = "_lblBuiltIn";
            this._lblBuiltIn.Size = new Size(136, 16);
            this._lblBuiltIn.TabIndex = 71;
            this._lblBuiltIn.Visible = false;
            // 
            // _lblTotalHeader
            // 
            this._lblTotalHeader.BackColor = Color.Transparent;
            this._lblTotalHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblTotalHeader.Location = new Point(288, 461);
            this._lblTotalHeader.Name = "_lblTotalHeader";
            this._lblTotalHeader.Size = new Size(40, 16);
            this._lblTotalHeader.TabIndex = 58;
            this._lblTotalHeader.Text = "Total:";
            // 
            // Results
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScroll = false;
            this.Controls.Add(this._innerPanel);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Results";
            this.Size = new Size(713, 776);
            this._innerPanel.ResumeLayout(false);
            this._innerPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
