/*
 * Foundation input card for a residential estimate. Initialize must run first to bind the data
 * object and the writer; then LoadData fills the foundation-type and foundation-material
 * picklists, the basement-quality combo and two spinners from the document's answers, and SaveData
 * writes them back. Checkbox handlers on the foundation-type picklist show or hide the
 * percent-finished, basement-quality and post-height rows, and any visibility change that matters
 * ends in AdjustHeights, which restacks the rows and resizes the panel, card and control.
 * Square-footage detail entries lock the "B"/"HB" items and the percent spinner and reveal the
 * "edit" link to the detail dialog. The _onLoad flag keeps programmatic loads from being recorded
 * as user edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using XV.UI;
using Core.UI;
using Core.Sys;
using XV;
using Ixrerio.Data;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Data.XV;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Global;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;

namespace XV.UI.Residential
{
	public partial class FoundationSection : System.Windows.Forms.UserControl
	{
		#region Constants

        /// <summary>
        /// Left positions for the post-height label and spinner when the percent-finished row is
        /// shown, so they sit to the right of it; when that row is hidden they move to the percent
        /// label's left edge instead.
        /// </summary>
        private const int AVERAGE_POST_HEIGHT_LABEL_DEFAULT_LEFT = 310;
        private const int AVERAGE_POST_HEIGHT_UPDOWN_DEFAULT_LEFT = 462;
        /// <summary>
        /// Extra pixels used in two places: padding below the SF-detail panel when sizing _pnlMain,
        /// and room for a vertical scroll bar when widening the quality dropdown.
        /// </summary>
        private const int SCROLL_BAR_ADJUST = 20;
        /// <summary>
        /// Marker placed in front of picklist items that are locked by square-footage detail
        /// entries; it is stripped again when the item is unlocked and before item text is compared
        /// with descriptions.
        /// </summary>
        private const string ASTERISK = "*";
        /// <summary>
        /// Section number passed to PutUISectionSeen at the end of LoadData.
        /// </summary>
        private const int FOUNDATION_UI_SECTION = 4;

		#endregion

		#region Fields

		/// <summary>
		/// Copied from the settings in Initialize; when false, SetPercentOfBasementFinishedStatus
		/// never shows the basement-quality row and watches the percent flag, not the quality flag,
		/// to decide whether to relayout.
		/// </summary>
		private bool _allowUserDefinedOverallQuality = true;
        /// <summary>
        /// This flag and the two below mirror what the visibility setters last did. AdjustHeights
        /// reads them rather than Control.Visible, which reports false whenever a parent such as
        /// _pnlMain is hidden.
        /// </summary>
        private bool _averagePostHeightVisible;
        /// <summary>
        /// Foundation-type tags ("B" and "HB") gathered from the question list in LoadData;
        /// BasementCheckedChanged looks up each of them in the picklist.
        /// </summary>
        private string[] _basements;
        private bool _isCondo;
        /// <summary>
        /// Compared before and after each visibility change so that AdjustHeights runs only when a
        /// row actually appears or disappears.
        /// </summary>
        private bool _overallBasementQualityVisible;
        private bool _percentBasementFinishedVisible;
        /// <summary>
        /// True from Initialize until the first SaveData. While it is true and the results page has
        /// not been seen, error icons stay off.
        /// </summary>
        private bool _firstTime;
        /// <summary>
        /// True while LoadData (or a caller through SetOnLoad) fills controls; the change handlers
        /// then skip marking sections edited and skip SetChanged.
        /// </summary>
        private bool _onLoad;

        /// <summary>
        /// Data object supplied by Initialize; nearly every load, save and validation step reads or
        /// writes through it, so Initialize must be called before LoadData.
        /// </summary>
        private XVDataRes _pXVData;

		// references to controls on this control

        private Card _crdFoundationTypes;
        private Label _lblPercentSign;
        public Label _lblPercentBasementFinished;
        private Label _lblAveragePostHeight;
        private Label _lblFoundationType;
        private Label _lblFoundationMaterial;
        public Picklist _pklstFoundationType;
        public Picklist _pklstFoundationMaterial;
        public AsymSpinner2 _upDownPercentBasementFinished;
        private AsymSpinner2 _upDownAveragePostHeight;
        public Label _lblOverallBasementQuality;
        public ComboBox _cmbBasementQuality;
        private Panel _pnlMain;
        private Label _lblDisclaimer;

        protected Panel _pnlSFDetailEdit;
        protected Label _lblSFDetailWindow;
        protected LinkLabel _lnkLblEditSFDetail;
        protected Label _lblAsteriskDesc;
        protected Label _lblBsmPerFinAsterisk;

		// references to other objects

        private XVWriterRes _pXVWrit;

		/// <summary>
		/// Designer container; only disposed in Dispose when not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Events

        /// <summary>
        /// Raised from OnFoundationSectionGotFocus with the sender and arguments of the control
        /// that gained focus.
        /// </summary>
        public event EventHandler FoundationSectionGotFocus;
        /// <summary>
        /// Raised after AdjustHeights whenever either picklist changes size, so outer layouts can
        /// follow the new height.
        /// </summary>
        public event EventHandler FoundationMaterialSizeChangedEvent;

		#endregion

		#region Constructors

		public FoundationSection()
		{
			// Double buffering with all painting in WM_PAINT, set before the child controls are
			// created.
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Called after InitializeComponent, so the child controls already exist when it runs.
            LanguageReplacer.Replace(this);
		}

		#endregion

		#region Public Methods

        /// <summary>
        /// Binds the data object and writer and wires the focus and size handlers; it must precede
        /// LoadData, which dereferences both fields. Calling it twice adds each handler twice.
        /// </summary>
        public void Initialize(XVDataRes xvData, XVWriterRes xvWrit)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;

            // Until the first save, LoadData and CheckWallMaterialsEnabled show error icons only
            // if the results page has been seen.
            _firstTime = true;

            if (_pXVData.Settings.ResAllowUserDefinedOverallQuality)
            {
                AllowUserDefinedOverallQuality = true;
            }
            else
            {
                AllowUserDefinedOverallQuality = false;
            }

            // adjust the position of controls that don't change on BI
            _lblAveragePostHeight.Left = _lblPercentBasementFinished.Left;
            _upDownAveragePostHeight.Left = _lblAveragePostHeight.Right;

            // these events report user interaction with this part of the input.
            _pklstFoundationMaterial.GotFocus += new EventHandler(PicklistFoundationMaterialGotFocus);
            _pklstFoundationType.GotFocus += new EventHandler(PicklistFoundationTypeGotFocus);
            _upDownAveragePostHeight.GotFocus += new EventHandler(UpDownAveragePostHeightGotFocus);
            _upDownPercentBasementFinished.GotFocus += new EventHandler(UpDownPercentBasementFinishedGotFocus);
            // Both picklists can grow or shrink as items are added; either size change restacks
            // the rows beneath them.
            _pklstFoundationMaterial.SizeChanged += new EventHandler(FoundationMaterialSizeChanged);
            _pklstFoundationType.SizeChanged += new EventHandler(FoundationMaterialSizeChanged);            
        }

        /// <summary>
        /// Switches the card between the input panel and the disclaimer. AdjustHeights reads this
        /// property to size the card to whichever one shows, so it must be set before AdjustHeights
        /// runs, as LoadData does.
        /// </summary>
        public bool IsCondo
        {
            get { return _isCondo;  }
            set 
            {
                _isCondo = value;
                _pnlMain.Visible = !_isCondo;
                _lblDisclaimer.Visible = _isCondo;
            }
        }

        /// <summary>
        /// Stores the array by reference; BasementCheckedChanged walks it, so it must be set before
        /// the basement checkbox handlers run.
        /// </summary>
        public void PopulateBasementList(string[] basements)
        {
            _basements = basements;
        }

        private void PicklistFoundationMaterialGotFocus(object sender, EventArgs e)
        {
            OnFoundationSectionGotFocus(sender, e);
        }

        private void PicklistFoundationTypeGotFocus(object sender, EventArgs e)
        {
            OnFoundationSectionGotFocus(sender, e);
        }

        private void UpDownAveragePostHeightGotFocus(object sender, EventArgs e)
        {
            OnFoundationSectionGotFocus(sender, e);
        }

        private void UpDownPercentBasementFinishedGotFocus(object sender, EventArgs e)
        {
            OnFoundationSectionGotFocus(sender, e);
        }

        /// <summary>
        /// Shows the percent-finished row if any tag in _basements has a picklist value above zero,
        /// and hides it otherwise. Example: tags {"B","HB"} with B = 0 and HB = 30 give a shown row
        /// after the second tag; with both zero the loop ends and the row is hidden.
        /// </summary>
        public void BasementCheckedChanged(object sender, EventArgs e)
        {
            bool anyBasementChecked = false;
            for (int i = 0; i < _basements.Length; i++)
            {
                if (_pklstFoundationType.GetValueByKey(_basements[i]) > 0)
                {
                    
                    SetPercentOfBasementFinishedStatus(true);
                    anyBasementChecked = true;
                    // One basement with a value is enough, so the rest are not looked at.
                    break;
                }
            }

            if (!anyBasementChecked)
            {
                SetPercentOfBasementFinishedStatus(false);
            }
        }

        public void SetPercentOfBasementFinishedText(string text)
        {
            _lblPercentBasementFinished.Text = text;
        }

        /// <summary>
        /// Chooses the percent label text and shows the percent row for bi-level estimates, hiding
        /// it otherwise. For non-bi-level estimates the basement handlers wired later decide
        /// visibility from the checked basement items.
        /// </summary>
        public void SetBiLevelCustomizations(bool isBiLevel)
        {
            if (isBiLevel)
            {
                string newText = XVRS.PERCENT_OF_LOWEST_LEVEL_THAT_IS_FINISHEDCOLON;
                SetPercentOfBasementFinishedText(newText);
            }
            else
            {
                string newText = XVRS.PERCENT_OF_BASEMENT_THAT_IS_FINISHEDCOLON;
                SetPercentOfBasementFinishedText(newText);
            }
            SetPercentOfBasementFinishedStatus(isBiLevel);
        }

        /// <summary>
        /// Shows or hides the basement-quality and percent-finished rows together, updates their
        /// flags, and moves the post-height controls to match. AdjustHeights runs only when the
        /// flag that drives the layout actually flips: the quality flag when user-defined quality
        /// is allowed, the percent flag when it is not.
        /// </summary>
        public void SetPercentOfBasementFinishedStatus(bool isVisible)
        {
            // Old flag values are kept so they can be compared after the update, avoiding a
            // relayout when nothing changed.
            bool isOverallBasementQualityVisible = _overallBasementQualityVisible;
            bool isPercentBasementFinishedVisible = _percentBasementFinishedVisible;

            if (isVisible)
            {
                // The quality row appears only when user-defined overall quality is allowed;
                // otherwise its flag stays false while the percent row shows.
                if (_allowUserDefinedOverallQuality)
                {
                    _lblOverallBasementQuality.Visible = true;
                    _cmbBasementQuality.Visible = true;
                    _overallBasementQualityVisible = true;
                }
                else
                {
                    _overallBasementQualityVisible = false;
                }

                _lblPercentBasementFinished.Visible = true;
                _upDownPercentBasementFinished.Visible = true;
                _lblPercentSign.Visible = true;
                _percentBasementFinishedVisible = true;

                // With the percent row visible, post height takes the fixed right-hand positions
                // on the same row.
                _lblAveragePostHeight.Left = AVERAGE_POST_HEIGHT_LABEL_DEFAULT_LEFT;
                _upDownAveragePostHeight.Left = AVERAGE_POST_HEIGHT_UPDOWN_DEFAULT_LEFT;
            }
            else
            {
                _lblOverallBasementQuality.Visible = false;
                _cmbBasementQuality.Visible = false;
                _lblPercentBasementFinished.Visible = false;
                _upDownPercentBasementFinished.Visible = false;
                _lblPercentSign.Visible = false;
                _overallBasementQualityVisible = false;
                _percentBasementFinishedVisible = false;

                // With the percent row hidden, post height moves into its left column. Right is
                // Left plus Width, so the spinner sits flush against the label.
                _lblAveragePostHeight.Left = _lblPercentBasementFinished.Left;
                _upDownAveragePostHeight.Left = _lblAveragePostHeight.Right;
            }

            if (_allowUserDefinedOverallQuality)
            {
                if (isOverallBasementQualityVisible != _overallBasementQualityVisible)
                {
                    AdjustHeights();
                }
            }
            else if (isPercentBasementFinishedVisible != _percentBasementFinishedVisible)
            {
                AdjustHeights();
            }
        }

        /// <summary>
        /// True only when the loaded profile string equals "BI" exactly, using a case-sensitive
        /// culture compare.
        /// </summary>
        private bool IsBiLevelProfile()
        {
            string loadedProfile = _pXVData.GetLoadedProfile;
            return (string.Compare(loadedProfile, "BI") == 0);
        }

        /// <summary>
        /// Reloads the "B" and "HB" foundation-type items from the document and locks or unlocks
        /// them. For a "BI" profile both are always unlocked. Otherwise each gets its stored value,
        /// is checked when that value is above zero, and is unlocked only when the document has no
        /// square-footage detail entries; with entries it is locked and its text is prefixed with
        /// the asterisk.
        /// </summary>
        private void SetBasementCustomizationsFromSFDetail()
        {
            bool isBiLevel = IsBiLevelProfile();
            ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;
            ABPairSet sectionFilter = new ABPairSet();
            // The filter limits GetAnswer to the Foundation question section, so "B" and "HB" are
            // read from that section's answers.
            XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Foundation]);

            ABPair pair = new ABPair("B", 0);
            xvars.GetAnswer(sectionFilter, pair);
            int bValue = pair.Answer.GetInt();
            pair = new ABPair("HB", 0);
            xvars.GetAnswer(sectionFilter, pair);
            int hbValue = pair.Answer.GetInt();
            // True when there are no square-footage detail entries, which is the case in which the
            // items stay editable.
            bool sfDetails = (_pXVData.NewXVDoc.XVSqFtDetails.Count == 0);
            // get the item from the picklist object that allows us to access the spinbox and the checkbox
            foreach (PicklistItem item in _pklstFoundationType._picklistItemList)
            {
                // is this the data item that needs to be manipulated?
                if (string.Compare(item.Key, "B") == 0)
                {
                    if(isBiLevel)
                    {
                        SetPicklistItemCustomizationsFromSFDetail(item, true);
                    }
                    else
                    {
                        // Value, edited flag and check state are set before the lock call. In the
                        // locked case that call marks the spin box edited again regardless of the
                        // value.
                        item.UpDownValue = bValue;
                        bool isChecked = bValue > 0;

                        // set the flag to indicate that this picklistItem is populated with a value
                        item.SetSpinBoxHasBeenEdited(isChecked);

                        // check the checkbox if the value in the spinbox is not zero
                        item.CheckBoxChecked = isChecked;
                        SetPicklistItemCustomizationsFromSFDetail(item, sfDetails);
                    }                    
                }
                else if (string.Compare(item.Key, "HB") == 0)
                {
                    if (isBiLevel)
                    {
                        SetPicklistItemCustomizationsFromSFDetail(item, true);
                    }
                    else
                    {
                        item.UpDownValue = hbValue;
                        bool isChecked = hbValue > 0;

                        // set the flag to indicate that this picklistItem is populated with a value
                        item.SetSpinBoxHasBeenEdited(isChecked);

                        // check the checkbox if the value in the spinbox is not zero
                        item.CheckBoxChecked = isChecked;
                        SetPicklistItemCustomizationsFromSFDetail(item, sfDetails);
                    }
                }
            }
        }

        /// <summary>
        /// Locking disables the item, marks its spin box edited and prefixes the text with the
        /// asterisk; unlocking does the reverse. Any existing asterisk is stripped first, so
        /// repeated calls stay stable: "Basement" becomes "* Basement", and locking "* Basement"
        /// again still yields "* Basement".
        /// </summary>
        private static void SetPicklistItemCustomizationsFromSFDetail(PicklistItem pickListItem, bool enabled)
        {
            if (!enabled)
            {
                pickListItem.SetSpinBoxHasBeenEdited(true);
                pickListItem.Enabled = false;

                string checkBoxText = pickListItem.CheckBoxText;
                if (checkBoxText.Contains(ASTERISK))
                {
                    checkBoxText = checkBoxText.Replace(ASTERISK, "");
                    checkBoxText = checkBoxText.Trim();
                }

                // The asterisk goes before the text with one space between them.
                string newText = string.Format("{0} {1}", ASTERISK, checkBoxText);
                pickListItem.CheckBoxText = newText;
            }
            else
            {
                pickListItem.SetSpinBoxHasBeenEdited(false);
                pickListItem.Enabled = true;
                
                // remove the asterisk text from the checkbox
                string currentText = pickListItem.CheckBoxText;
                // Every asterisk is removed, wherever it sits in the text.
                currentText = currentText.Replace(ASTERISK, "");
                currentText = currentText.Trim();
                pickListItem.CheckBoxText = currentText;
            }
        }

        /// <summary>
        /// Shows the "edit" panel only when square-footage detail entries exist, then relayouts,
        /// since the panel's presence changes the main panel height.
        /// </summary>
        private void SetSFEditDetailPnlEnabled()
        {
            this._pnlSFDetailEdit.Visible = ShowSFDetailEditPnl();
            AdjustHeights();
        }

        /// <summary>
        /// Sets the percent spinner from the data object, then enables it only when there are no
        /// square-footage detail entries. The asterisk beside it appears only when the spinner is
        /// locked and the percent row is visible.
        /// </summary>
        private void SetBasementPctFinishedCustomizations()
        {
            // set the count spin box with the value that came in from initexvar array
            _upDownPercentBasementFinished.Value = _pXVData.PercentBasementFinished;

            bool useInitExVarValue = (_pXVData.NewXVDoc.XVSqFtDetails.Count == 0);

            if (!useInitExVarValue)
            {
                _upDownPercentBasementFinished.Enabled = false;
                _lblBsmPerFinAsterisk.Visible = this._percentBasementFinishedVisible;
            }
            else
            {
                _upDownPercentBasementFinished.Enabled = true;
                _lblBsmPerFinAsterisk.Visible = false;
            }
        }

        /// <summary>
        /// Shows the post-height row when either of the two items is checked and hides it when both
        /// are clear; relayout only on a real flip. The second item is found by
        /// _elevated_CheckBoxChanged.
        /// </summary>
        public void ElevatedCheckedChanged(object sender, EventArgs e, object secondSender)
        {
            PicklistItem item = (PicklistItem)sender;
            PicklistItem item2 = (PicklistItem)secondSender;

            bool isAveragePostHeightVisible = _averagePostHeightVisible;

            if (item.CheckBoxChecked || item2.CheckBoxChecked)
            {
                _lblAveragePostHeight.Visible = true;
                _upDownAveragePostHeight.Visible = true;
                _averagePostHeightVisible = true;
            }
            else
            {
                _lblAveragePostHeight.Visible = false;
                _upDownAveragePostHeight.Visible = false;
                _averagePostHeightVisible = false;
            }

            // Both rows share one line in AdjustHeights, so only a change of this flag can move
            // the controls below.
            if (isAveragePostHeightVisible != _averagePostHeightVisible)
            {
                AdjustHeights();
            }
        }

        /// <summary>
        /// Same rule as ElevatedCheckedChanged, called through _stilts_CheckBoxChanged with its own
        /// partner item; either method updates the one shared post-height flag.
        /// </summary>
        public void StiltsCheckedChanged(object sender, EventArgs e, object secondSender)
        {
            PicklistItem item = (PicklistItem)sender;
            PicklistItem item2 = (PicklistItem)secondSender;

            bool isAveragePostHeightVisible = _averagePostHeightVisible;

            if (item.CheckBoxChecked || item2.CheckBoxChecked)
            {
                _lblAveragePostHeight.Visible = true;
                _upDownAveragePostHeight.Visible = true;
                _averagePostHeightVisible = true;
            }
            else
            {
                _lblAveragePostHeight.Visible = false;
                _upDownAveragePostHeight.Visible = false;
                _averagePostHeightVisible = false;
            }


            if (isAveragePostHeightVisible != _averagePostHeightVisible)
            {
                AdjustHeights();
            }
        }

        /// <summary>
        /// Raises the size event only when someone has subscribed; a local copy of the delegate is
        /// taken before the null check.
        /// </summary>
        private void OnFoundationMaterialSizeChanged()
        {
            EventHandler e = FoundationMaterialSizeChangedEvent;
            if (e != null)
            {
                e(this, new EventArgs());
            }
        }

        /// <summary>
        /// Relayout first, so subscribers see this control's final height when the event fires.
        /// </summary>
        private void FoundationMaterialSizeChanged(object sender, EventArgs e)
        {
            AdjustHeights();
            OnFoundationMaterialSizeChanged();
        }

        /// <summary>
        /// Disabling the user control disables every child control with it; LoadData calls this
        /// according to the writer's read-only state.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The setter only stores the value; it does not change visibility by itself. The next
        /// SetPercentOfBasementFinishedStatus applies it.
        /// </summary>
        public bool AllowUserDefinedOverallQuality
        {
            get { return _allowUserDefinedOverallQuality; }
            set { _allowUserDefinedOverallQuality = value; }
        }
        /// <summary>
        /// Stacks rows under the foundation-type picklist, 5 pixels apart, in one of four layouts
        /// chosen by the quality flag and by whether the shared percent/post-height row shows. It
        /// then sizes _pnlMain, the card and this control. With designer sizes and everything
        /// visible: type picklist bottom 32 + 104 = 136, quality label top 136, combo top 132,
        /// percent spinner top 132 + 21 + 5 = 158, percent label 162, material label 162 + 32 + 5 =
        /// 199, material picklist 199 + 13 + 5 = 217.
        /// </summary>
        public void AdjustHeights()
        {
            bool showSFDetailEditPnl = this.ShowSFDetailEditPnl();
            int verticalControlSpace = 5;

            // Check for all controls switching visibilities at once to
            // reduce the number of conditions being ran
            if (_overallBasementQualityVisible == true)
            {
                if ((_percentBasementFinishedVisible == true) ||
                    (_averagePostHeightVisible == true))
                {
                    // All of the controls are visible so move all the bounding 
                    // lines down to make room for all the newly visible lines.
                    this._lblOverallBasementQuality.Top = _pklstFoundationType.Bottom;
                    // The combo sits 4 pixels above its label, and the percent label 4 pixels
                    // below its spinner, so the texts line up with the input boxes.
                    this._cmbBasementQuality.Top = this._lblOverallBasementQuality.Top - 4;
                    int temp = this._cmbBasementQuality.Bottom + verticalControlSpace;
                    this._upDownPercentBasementFinished.Top = temp;

                    this._lblPercentBasementFinished.Top =
                        this._upDownPercentBasementFinished.Top + 4;
                    this._lblBsmPerFinAsterisk.Top = this._lblPercentBasementFinished.Top;
                    this._lblPercentSign.Top = this._lblPercentBasementFinished.Top;
                    // Post height shares the percent row's top positions, so it moves with that
                    // row whether or not the percent controls show.
                    this._lblAveragePostHeight.Top = this._lblPercentBasementFinished.Top;
                    this._upDownAveragePostHeight.Top = this._upDownPercentBasementFinished.Top;
                        
                    temp = this._lblPercentBasementFinished.Bottom + verticalControlSpace;
                    this._lblFoundationMaterial.Top = temp;
                    temp = this._lblFoundationMaterial.Bottom + verticalControlSpace;
                    this._pklstFoundationMaterial.Top = temp;

                    // The SF-detail panel is repositioned only when it shows; a hidden panel keeps
                    // its old top.
                    if(showSFDetailEditPnl)
                    {
                        temp = this._pklstFoundationMaterial.Bottom + verticalControlSpace;
                        this._pnlSFDetailEdit.Top = temp;
                    }
                }
                else
                {
                    // Quality row only: the material label goes straight under the combo.
                    this._lblOverallBasementQuality.Top = this._pklstFoundationType.Bottom;
                    this._cmbBasementQuality.Top = this._lblOverallBasementQuality.Top - 4;

                    int temp = this._cmbBasementQuality.Bottom + verticalControlSpace;
                    this._lblFoundationMaterial.Top = temp;
                    temp = this._lblFoundationMaterial.Bottom + verticalControlSpace;
                    this._pklstFoundationMaterial.Top = temp;

                    if (showSFDetailEditPnl)
                    {
                        temp = this._pklstFoundationMaterial.Bottom + verticalControlSpace;
                        this._pnlSFDetailEdit.Top = temp;
                    }
                }
            }
            else
            {
                if ((_percentBasementFinishedVisible == true) ||
                     (_averagePostHeightVisible == true))
                {
                    // No quality row: the shared percent/post-height row starts directly under the
                    // type picklist.
                    this._upDownPercentBasementFinished.Top = this._pklstFoundationType.Bottom;
                    this._lblPercentBasementFinished.Top = this._upDownPercentBasementFinished.Top + 4;
                    this._lblBsmPerFinAsterisk.Top = this._lblPercentBasementFinished.Top;
                    this._lblPercentSign.Top = this._lblPercentBasementFinished.Top;
                    this._lblAveragePostHeight.Top = this._lblPercentBasementFinished.Top;
                    this._upDownAveragePostHeight.Top = this._upDownPercentBasementFinished.Top;

                    int temp = this._lblPercentBasementFinished.Bottom + verticalControlSpace;
                    this._lblFoundationMaterial.Top = temp;
                    temp = this._lblFoundationMaterial.Bottom + verticalControlSpace;
                    this._pklstFoundationMaterial.Top = temp;

                    if(showSFDetailEditPnl)
                    {
                        temp = this._pklstFoundationMaterial.Bottom + verticalControlSpace;
                        this._pnlSFDetailEdit.Top = temp;
                    }
                }
                else
                {
                    // Nothing optional visible: the material label sits directly under the type
                    // picklist.
                    this._lblFoundationMaterial.Top = this._pklstFoundationType.Bottom;
                    int temp = this._lblFoundationMaterial.Bottom + verticalControlSpace;
                    this._pklstFoundationMaterial.Top = temp;

                    if(showSFDetailEditPnl)
                    {
                        temp = this._pklstFoundationMaterial.Bottom + verticalControlSpace;
                        this._pnlSFDetailEdit.Top = temp;
                    }
                }
            }

            //resize main panel
            if(showSFDetailEditPnl)
            {
                // When the SF-detail panel shows, it is the lowest control, and SCROLL_BAR_ADJUST
                // is added below it instead of the usual 5-pixel gap.
                this._pnlMain.Height = this._pnlSFDetailEdit.Bottom + SCROLL_BAR_ADJUST;
            }
            else
            {
                this._pnlMain.Height = this._pklstFoundationMaterial.Bottom + verticalControlSpace;
            }

            //Resize the main card
            if(!this.IsCondo)
            {
                this._crdFoundationTypes.Height = this._pnlMain.Bottom + verticalControlSpace;
            }
            else
            {
                this._crdFoundationTypes.Height = this._lblDisclaimer.Bottom + verticalControlSpace;
            }
            
            // The control is 4 pixels taller than the card it holds.
            this.Height = this._crdFoundationTypes.Height + 4;
        }

        /// <summary>
        /// True when the new document holds at least one square-footage detail entry; this single
        /// test decides panel visibility and layout.
        /// </summary>
        private bool ShowSFDetailEditPnl()
        {
            return _pXVData.NewXVDoc.XVSqFtDetails.Count > 0;
        }

		#endregion
		#region Protected Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit dispose, never from the
			// finalizer path.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._crdFoundationTypes = new Core.UI.Card();
            this._lblDisclaimer = new System.Windows.Forms.Label();
            this._pnlMain = new System.Windows.Forms.Panel();
            this._lblBsmPerFinAsterisk = new System.Windows.Forms.Label();
            this._pnlSFDetailEdit = new System.Windows.Forms.Panel();
            this._lblSFDetailWindow = new System.Windows.Forms.Label();
            this._lnkLblEditSFDetail = new System.Windows.Forms.LinkLabel();
            this._lblAsteriskDesc = new System.Windows.Forms.Label();
            this._upDownAveragePostHeight = new Core.UI.AsymSpinner2();
            this._lblAveragePostHeight = new System.Windows.Forms.Label();
            this._lblFoundationType = new System.Windows.Forms.Label();
            this._lblFoundationMaterial = new System.Windows.Forms.Label();
            this._upDownPercentBasementFinished = new Core.UI.AsymSpinner2();
            this._pklstFoundationMaterial = new Core.UI.Picklist();
            this._cmbBasementQuality = new System.Windows.Forms.ComboBox();
            this._lblOverallBasementQuality = new System.Windows.Forms.Label();
            this._lblPercentBasementFinished = new System.Windows.Forms.Label();
            this._pklstFoundationType = new Core.UI.Picklist();
            this._lblPercentSign = new System.Windows.Forms.Label();
            this._crdFoundationTypes.SuspendLayout();
            this._pnlMain.SuspendLayout();
            this._pnlSFDetailEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // _crdFoundationTypes
            // 
            this._crdFoundationTypes.CardBackColor = System.Drawing.Color.White;
            this._crdFoundationTypes.CardForeColor = System.Drawing.Color.Empty;
            this._crdFoundationTypes.Collapsible = false;
            this._crdFoundationTypes.Controls.Add(this._lblDisclaimer);
            this._crdFoundationTypes.Controls.Add(this._pnlMain);
            this._crdFoundationTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this._crdFoundationTypes.Location = new System.Drawing.Point(0, 4);
            this._crdFoundationTypes.Name = "_crdFoundationTypes";
            this._crdFoundationTypes.Size = new System.Drawing.Size(650, 356);
            this._crdFoundationTypes.TabIndex = 0;
            this._crdFoundationTypes.TabStop = false;
            this._crdFoundationTypes.Text = "Foundation";
            // 
            // _lblDisclaimer
            // 
            this._lblDisclaimer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDisclaimer.Location = new System.Drawing.Point(3, 24);
            this._lblDisclaimer.Name = "_lblDisclaimer";
            this._lblDisclaimer.Size = new System.Drawing.Size(562, 31);
            this._lblDisclaimer.TabIndex = 1;
            this._lblDisclaimer.Text = "The current coverage type does not include building foundation.";
            this._lblDisclaimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._lblDisclaimer.Visible = false;
            // 
            // _pnlMain
            // 
            this._pnlMain.Controls.Add(this._lblBsmPerFinAsterisk);
            this._pnlMain.Controls.Add(this._pnlSFDetailEdit);
            this._pnlMain.Controls.Add(this._upDownAveragePostHeight);
            this._pnlMain.Controls.Add(this._lblAveragePostHeight);
            this._pnlMain.Controls.Add(this._lblFoundationType);
            this._pnlMain.Controls.Add(this._lblFoundationMaterial);
            this._pnlMain.Controls.Add(this._upDownPercentBasementFinished);
            this._pnlMain.Controls.Add(this._pklstFoundationMaterial);
            this._pnlMain.Controls.Add(this._cmbBasementQuality);
            this._pnlMain.Controls.Add(this._lblOverallBasementQuality);
            this._pnlMain.Controls.Add(this._lblPercentBasementFinished);
            this._pnlMain.Controls.Add(this._pklstFoundationType);
            this._pnlMain.Controls.Add(this._lblPercentSign);
            this._pnlMain.Location = new System.Drawing.Point(3, 24);
            this._pnlMain.Name = "_pnlMain";
            this._pnlMain.Size = new System.Drawing.Size(641, 328);
            this._pnlMain.TabIndex = 0;
            // 
            // _lblBsmPerFinAsterisk
            // 
            this._lblBsmPerFinAsterisk.AutoSize = true;
            this._lblBsmPerFinAsterisk.Location = new System.Drawing.Point(214, 172);
            this._lblBsmPerFinAsterisk.Name = "_lblBsmPerFinAsterisk";
            this._lblBsmPerFinAsterisk.Size = new System.Drawing.Size(13, 13);
            this._lblBsmPerFinAsterisk.TabIndex = 12;
            this._lblBsmPerFinAsterisk.Text = "*";
            // 
            // _pnlSFDetailEdit
            // 
            this._pnlSFDetailEdit.Controls.Add(this._lblSFDetailWindow);
            this._pnlSFDetailEdit.Controls.Add(this._lnkLblEditSFDetail);
            this._pnlSFDetailEdit.Controls.Add(this._lblAsteriskDesc);
            this._pnlSFDetailEdit.Location = new System.Drawing.Point(465, 298);
            this._pnlSFDetailEdit.Name = "_pnlSFDetailEdit";
            this._pnlSFDetailEdit.Size = new System.Drawing.Size(173, 22);
            this._pnlSFDetailEdit.TabIndex = 11;
            // 
            // _lblSFDetailWindow
            // 
            this._lblSFDetailWindow.AutoSize = true;
            this._lblSFDetailWindow.Location = new System.Drawing.Point(52, 3);
            this._lblSFDetailWindow.Name = "_lblSFDetailWindow";
            this._lblSFDetailWindow.Size = new System.Drawing.Size(113, 13);
            this._lblSFDetailWindow.TabIndex = 2;
            this._lblSFDetailWindow.Text = "in sq.ft. detail window";
            // 
            // _lnkLblEditSFDetail
            // 
            this._lnkLblEditSFDetail.AutoSize = true;
            this._lnkLblEditSFDetail.Location = new System.Drawing.Point(29, 3);
            this._lnkLblEditSFDetail.Name = "_lnkLblEditSFDetail";
            this._lnkLblEditSFDetail.Size = new System.Drawing.Size(25, 13);
            this._lnkLblEditSFDetail.TabIndex = 1;
            this._lnkLblEditSFDetail.TabStop = true;
            this._lnkLblEditSFDetail.Text = "edit";
            this._lnkLblEditSFDetail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lnkLblEditSFDetail_LinkClicked);
            // 
            // _lblAsteriskDesc
            // 
            this._lblAsteriskDesc.AutoSize = true;
            this._lblAsteriskDesc.Location = new System.Drawing.Point(3, 3);
            this._lblAsteriskDesc.Name = "_lblAsteriskDesc";
            this._lblAsteriskDesc.Size = new System.Drawing.Size(27, 13);
            this._lblAsteriskDesc.TabIndex = 0;
            this._lblAsteriskDesc.Text = "* -- ";
            // 
            // _upDownAveragePostHeight
            // 
            this._upDownAveragePostHeight.Increment = 1;
            this._upDownAveragePostHeight.Location = new System.Drawing.Point(461, 168);
            this._upDownAveragePostHeight.Name = "_upDownAveragePostHeight";
            this._upDownAveragePostHeight.Size = new System.Drawing.Size(48, 23);
            this._upDownAveragePostHeight.TabIndex = 8;
            this._upDownAveragePostHeight.Value = 8;
            this._upDownAveragePostHeight.Visible = false;
            // 
            // _lblAveragePostHeight
            // 
            this._lblAveragePostHeight.BackColor = System.Drawing.Color.Transparent;
            this._lblAveragePostHeight.Location = new System.Drawing.Point(309, 168);
            this._lblAveragePostHeight.Name = "_lblAveragePostHeight";
            this._lblAveragePostHeight.Size = new System.Drawing.Size(152, 21);
            this._lblAveragePostHeight.TabIndex = 7;
            this._lblAveragePostHeight.Text = "Average post height (in feet):";
            this._lblAveragePostHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblAveragePostHeight.Visible = false;
            // 
            // _lblFoundationType
            // 
            this._lblFoundationType.AutoSize = true;
            this._lblFoundationType.BackColor = System.Drawing.Color.Transparent;
            this._lblFoundationType.Location = new System.Drawing.Point(16, 8);
            this._lblFoundationType.Name = "_lblFoundationType";
            this._lblFoundationType.Size = new System.Drawing.Size(90, 13);
            this._lblFoundationType.TabIndex = 0;
            this._lblFoundationType.Text = "Foundation type:";
            this._lblFoundationType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblFoundationMaterial
            // 
            this._lblFoundationMaterial.AutoSize = true;
            this._lblFoundationMaterial.BackColor = System.Drawing.Color.Transparent;
            this._lblFoundationMaterial.Location = new System.Drawing.Point(16, 198);
            this._lblFoundationMaterial.Name = "_lblFoundationMaterial";
            this._lblFoundationMaterial.Size = new System.Drawing.Size(106, 13);
            this._lblFoundationMaterial.TabIndex = 9;
            this._lblFoundationMaterial.Text = "Foundation material:";
            this._lblFoundationMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _upDownPercentBasementFinished
            // 
            this._upDownPercentBasementFinished.Increment = 10;
            this._upDownPercentBasementFinished.Location = new System.Drawing.Point(229, 168);
            this._upDownPercentBasementFinished.Name = "_upDownPercentBasementFinished";
            this._upDownPercentBasementFinished.Size = new System.Drawing.Size(48, 23);
            this._upDownPercentBasementFinished.TabIndex = 5;
            this._upDownPercentBasementFinished.Visible = false;
            // 
            // _pklstFoundationMaterial
            // 
            this._pklstFoundationMaterial.AddRemoveButton = false;
            this._pklstFoundationMaterial.AddRemoveLeft = 324;
            this._pklstFoundationMaterial.AddRemoveSecondColumnLeft = 270;
            this._pklstFoundationMaterial.AllowPast100 = false;
            this._pklstFoundationMaterial.AllowUnder100 = false;
            this._pklstFoundationMaterial.AllowZero = true;
            this._pklstFoundationMaterial.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._pklstFoundationMaterial.CheckBox = true;
            this._pklstFoundationMaterial.CheckBoxLeft = 10;
            this._pklstFoundationMaterial.CheckBoxSecondColumnWidth = 150;
            this._pklstFoundationMaterial.CheckBoxWidth = 150;
            this._pklstFoundationMaterial.ComboBox = false;
            this._pklstFoundationMaterial.ComboBoxLeft = 175;
            this._pklstFoundationMaterial.ComboBoxSecondColumnLeft = 175;
            this._pklstFoundationMaterial.ComboBoxSecondColumnWidth = 152;
            this._pklstFoundationMaterial.ComboBoxWidth = 152;
            this._pklstFoundationMaterial.DistributePercentsOverGroupsOnly = false;
            this._pklstFoundationMaterial.Location = new System.Drawing.Point(8, 224);
            this._pklstFoundationMaterial.Name = "_pklstFoundationMaterial";
            this._pklstFoundationMaterial.NumberOfPicklistItems = 1;
            this._pklstFoundationMaterial.OneColumn = false;
            this._pklstFoundationMaterial.Percent = true;
            this._pklstFoundationMaterial.PercentSignSecondColumnLeft = 241;
            this._pklstFoundationMaterial.PicklistItemHeight = 23;
            this._pklstFoundationMaterial.SecondColumnLeft = 0;
            this._pklstFoundationMaterial.ShowErrorIcons = false;
            this._pklstFoundationMaterial.Size = new System.Drawing.Size(454, 96);
            this._pklstFoundationMaterial.SquareFootageSecondColumnLeft = 400;
            this._pklstFoundationMaterial.SuspendColumnProperties = true;
            this._pklstFoundationMaterial.SuspendTotalLabelsVisibilites = false;
            this._pklstFoundationMaterial.TabIndex = 10;
            this._pklstFoundationMaterial.UpDown = true;
            this._pklstFoundationMaterial.UpDownDecrement = 1;
            this._pklstFoundationMaterial.UpDownIncrement = 10;
            this._pklstFoundationMaterial.UpDownLeft = 250;
            this._pklstFoundationMaterial.UpDownMax = 100;
            this._pklstFoundationMaterial.UpDownMaxLength = 3;
            this._pklstFoundationMaterial.UpDownMin = 0;
            this._pklstFoundationMaterial.UpDownSecondColumnLeft = 195;
            this._pklstFoundationMaterial.UpDownSecondColumnWidth = 42;
            this._pklstFoundationMaterial.UpDownUseCommas = false;
            this._pklstFoundationMaterial.UpDownWidth = 42;
            this._pklstFoundationMaterial.UseSecondColumnProperties = false;
            this._pklstFoundationMaterial.UseSystemColors = true;
            // 
            // _cmbBasementQuality
            // 
            this._cmbBasementQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbBasementQuality.Location = new System.Drawing.Point(229, 141);
            this._cmbBasementQuality.Name = "_cmbBasementQuality";
            this._cmbBasementQuality.Size = new System.Drawing.Size(99, 21);
            this._cmbBasementQuality.TabIndex = 3;
            this._cmbBasementQuality.Visible = false;
            // 
            // _lblOverallBasementQuality
            // 
            this._lblOverallBasementQuality.BackColor = System.Drawing.Color.Transparent;
            this._lblOverallBasementQuality.Location = new System.Drawing.Point(16, 144);
            this._lblOverallBasementQuality.Name = "_lblOverallBasementQuality";
            this._lblOverallBasementQuality.Size = new System.Drawing.Size(200, 21);
            this._lblOverallBasementQuality.TabIndex = 2;
            this._lblOverallBasementQuality.Text = "Overall basement quality:";
            this._lblOverallBasementQuality.Visible = false;
            // 
            // _lblPercentBasementFinished
            // 
            this._lblPercentBasementFinished.BackColor = System.Drawing.Color.Transparent;
            this._lblPercentBasementFinished.Location = new System.Drawing.Point(16, 168);
            this._lblPercentBasementFinished.Name = "_lblPercentBasementFinished";
            this._lblPercentBasementFinished.Size = new System.Drawing.Size(200, 32);
            this._lblPercentBasementFinished.TabIndex = 4;
            this._lblPercentBasementFinished.Text = "Percent of basement that is finished:";
            this._lblPercentBasementFinished.Visible = false;
            // 
            // _pklstFoundationType
            // 
            this._pklstFoundationType.AddRemoveButton = false;
            this._pklstFoundationType.AddRemoveLeft = 324;
            this._pklstFoundationType.AddRemoveSecondColumnLeft = 270;
            this._pklstFoundationType.AllowPast100 = false;
            this._pklstFoundationType.AllowUnder100 = false;
            this._pklstFoundationType.AllowZero = true;
            this._pklstFoundationType.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._pklstFoundationType.CheckBox = true;
            this._pklstFoundationType.CheckBoxLeft = 10;
            this._pklstFoundationType.CheckBoxSecondColumnWidth = 160;
            this._pklstFoundationType.CheckBoxWidth = 160;
            this._pklstFoundationType.ComboBox = false;
            this._pklstFoundationType.ComboBoxLeft = 185;
            this._pklstFoundationType.ComboBoxSecondColumnLeft = 185;
            this._pklstFoundationType.ComboBoxSecondColumnWidth = 162;
            this._pklstFoundationType.ComboBoxWidth = 162;
            this._pklstFoundationType.DistributePercentsOverGroupsOnly = false;
            this._pklstFoundationType.Location = new System.Drawing.Point(8, 32);
            this._pklstFoundationType.Name = "_pklstFoundationType";
            this._pklstFoundationType.NumberOfPicklistItems = 1;
            this._pklstFoundationType.OneColumn = false;
            this._pklstFoundationType.Percent = true;
            this._pklstFoundationType.PercentSignSecondColumnLeft = 241;
            this._pklstFoundationType.PicklistItemHeight = 23;
            this._pklstFoundationType.SecondColumnLeft = 0;
            this._pklstFoundationType.ShowErrorIcons = false;
            this._pklstFoundationType.Size = new System.Drawing.Size(526, 104);
            this._pklstFoundationType.SquareFootageSecondColumnLeft = 400;
            this._pklstFoundationType.SuspendColumnProperties = true;
            this._pklstFoundationType.SuspendTotalLabelsVisibilites = false;
            this._pklstFoundationType.TabIndex = 1;
            this._pklstFoundationType.UpDown = true;
            this._pklstFoundationType.UpDownDecrement = 1;
            this._pklstFoundationType.UpDownIncrement = 10;
            this._pklstFoundationType.UpDownLeft = 250;
            this._pklstFoundationType.UpDownMax = 100;
            this._pklstFoundationType.UpDownMaxLength = 3;
            this._pklstFoundationType.UpDownMin = 0;
            this._pklstFoundationType.UpDownSecondColumnLeft = 195;
            this._pklstFoundationType.UpDownSecondColumnWidth = 42;
            this._pklstFoundationType.UpDownUseCommas = false;
            this._pklstFoundationType.UpDownWidth = 42;
            this._pklstFoundationType.UseSecondColumnProperties = false;
            this._pklstFoundationType.UseSystemColors = true;
            // 
            // _lblPercentSign
            // 
            this._lblPercentSign.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblPercentSign.Location = new System.Drawing.Point(277, 168);
            this._lblPercentSign.Name = "_lblPercentSign";
            this._lblPercentSign.Size = new System.Drawing.Size(16, 21);
            this._lblPercentSign.TabIndex = 6;
            this._lblPercentSign.Text = "%";
            this._lblPercentSign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblPercentSign.Visible = false;
            // 
            // FoundationSection
            // 
            this.Controls.Add(this._crdFoundationTypes);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FoundationSection";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.Size = new System.Drawing.Size(650, 368);
            this._crdFoundationTypes.ResumeLayout(false);
            this._pnlMain.ResumeLayout(false);
            this._pnlMain.PerformLayout();
            this._pnlSFDetailEdit.ResumeLayout(false);
            this._pnlSFDetailEdit.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Fills every control from the document in a fixed order. The basement list must exist
		/// before LoadFoundationTypes, whose wiring runs the basement handler at once. The type
		/// values must be loaded before CheckWallMaterialsEnabled reads them. IsCondo must be set
		/// before the final AdjustHeights. _onLoad is true throughout, so none of this is recorded
		/// as a user edit.
		/// </summary>
		public void LoadData()
		{
            _onLoad = true;

            using (WaitIndicator wait = new WaitIndicator())
            {
                // Error icons appear once the results page has been seen or after the first save;
                // before either, a fresh entry shows no errors.
                if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                {
                    _pklstFoundationType.ShowErrorIcons = true;
                    _pklstFoundationMaterial.ShowErrorIcons = true;
                }

                // load foundation error checking picklist basement choices
                string[] basements = new string[2];

                // Only question tags equal to "B" or "HB" are kept, in question order; the array
                // holds two entries.
                XV.Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Foundation);
                ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;
                ABPairSet sectionFilter = new ABPairSet();
                int questionCount = questions.Count;

                XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)
                    XVDataRes.ResQuestSection.Foundation]);

                int cnt = 0;
                for (int i = 0; i < questionCount; i++)
                {
                    string tag = questions[i].Tag;

                    if ((tag == "B") || (tag == "HB"))
                    {
                        basements[cnt] = tag;
                        cnt++;
                    }
                }

                // Stores the current input variables as the baseline that SaveData passes to
                // PutReapplyNonFoundationDefaults.
                _pXVData.GetLoadedInputData = _pXVData.EstData.Info.XpertVars;

                PopulateBasementList(basements);

                // do customization for overall and percent basement finished
                DoBiLevelCustomizations();

                // load each section
                LoadFoundationTypes();
                LoadFoundationMaterials();
                LoadOverallBasementQuality();
                LoadPercentOfBasementFinished();
                LoadAveragePostHeight();

                // Records that this input section has been shown at least once.
                _pXVData.PutUISectionSeen(FOUNDATION_UI_SECTION, true);

                // A read-only writer disables the whole card; otherwise it is re-enabled, since a
                // previous load may have disabled it.
                if (_pXVWrit.IsReadOnly)
                {
                    SetEnabled(false);
                }
                else
                {
                    SetEnabled(true);
                }


                // Runs after the type values are loaded, since it reads them to decide whether
                // materials can be entered.
                CheckWallMaterialsEnabled();
                // Change handlers are attached late, but _onLoad is still true here in any case;
                // it is cleared only after the layout below.
                WireUpEvents();

                // Setting IsCondo flips between the input panel and the disclaimer before
                // AdjustHeights sizes the card.
                bool isCondo = _pXVData.IsCondoBWI;
                this.IsCondo = isCondo;

                this.AdjustHeights();

                _onLoad = false;

                _pklstFoundationType.AdjustPicklistItemWidthsToContent();
                _pklstFoundationMaterial.AdjustPicklistItemWidthsToContent();
            }
		}

        /// <summary>
        /// Removes all items from both picklists; a later LoadData adds them again.
        /// </summary>
        public void ClearData()
        {
            _pklstFoundationType.ClearPicklist();
            _pklstFoundationMaterial.ClearPicklist();
        }

        /// <summary>
        /// Adds one foundation-type item per question, in question order, with the answer stored
        /// under the item's tag. Other methods rely on that order: the elevated and stilts handlers
        /// index the item list by question position. Wiring, totals, SF-detail locking and panel
        /// visibility follow once all items exist.
        /// </summary>
        private void LoadFoundationTypes()
        {
            // Overrides the designer's step of 10: up by 5, down by 1.
            _pklstFoundationType.UpDownIncrement = 5;
            _pklstFoundationType.UpDownDecrement = 1;

            // get the Foundation Types questions
            XV.Questions questions = _pXVData.GetQuestions((int)
                XVDataRes.ResQuestSection.Foundation);

            ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;
            ABPairSet sectionFilter = new ABPairSet();
            int questionCount = questions.Count;

            XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)
                XVDataRes.ResQuestSection.Foundation]);

            for (int i = 0; i < questionCount; i++)
            {
                bool isCheckBoxChecked = true;
                double newValue = 0;

                // get info for each question in the picklist
                string tag = questions[i].Tag;
                // Description and group are turned into display text for the current profile
                // before use.
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);
                string group = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Group, _pXVData.ProfileCode);
                // get the answer from the document
                ABPair pair = new ABPair(tag, 0);
                xvars.GetAnswer(sectionFilter, pair);
                // Answers are read as doubles; an item is always added, whatever its value.
                newValue = pair.Answer.GetDouble();

                // add the item to the picklist
                if (String.Compare(group, "") == 0)
                {
                    PopulateFoundationTypePicklist(desc, tag, newValue, isCheckBoxChecked);
                }
                else
                {
                    PopulateFoundationTypePicklist(group, desc, tag, newValue, isCheckBoxChecked);
                }
            }

            // Totals and column layout are set only after all items exist, so the total covers
            // every item.
            _pklstFoundationType.SetPropertiesForTwoColumns(true);
            WireEventsForFoundationTypePicklist();
            _pklstFoundationType.SetTotalPercent();
            SetBasementCustomizationsFromSFDetail();
            SetSFEditDetailPnlEnabled();
        }

        /// <summary>
        /// "&amp;" is doubled because a single ampersand in WinForms text marks a mnemonic and
        /// would not display; PicklistItemDesc undoes this when comparing.
        /// </summary>
        private void PopulateFoundationTypePicklist(string desc, string tag, double newValue, bool showAlways)
        {
            string displayText;
            displayText = desc.Replace("&", "&&");
            _pklstFoundationType.AddPicklistItem(displayText, tag, newValue, showAlways);
        }

        private void PopulateFoundationTypePicklist(string category, string type, string tag, double newValue, bool showAlways)
        {
            string displayText;
            displayText = type.Replace("&", "&&");
            _pklstFoundationType.AddPicklistItem(category, displayText, tag, newValue, showAlways);
        }

        /// <summary>
        /// Attaches checkbox handlers to the basement, elevated and stilts items, matched by
        /// display text against the translated descriptions for tags "B", "HB", "E" and "ES". A
        /// second loop then runs each handler once, so the optional rows already match the loaded
        /// values. Basement handlers are attached only when GetPercentStructType returns zero, the
        /// case in which DoBiLevelCustomizations hides the percent row.
        /// </summary>
        public void WireEventsForFoundationTypePicklist()
        {
            // wire up checkboxes for basement, elevated, stilts.
            PicklistItem[] pklItemList = this._pklstFoundationType._picklistItemList.ToArray();
            string basementDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetUINameFromQuestionSectionAndTag(
                XVDataRes.ResQuestSection.Foundation, "B"), _pXVData.ProfileCode);
            string hgtBasementDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetUINameFromQuestionSectionAndTag(
                XVDataRes.ResQuestSection.Foundation, "HB"), _pXVData.ProfileCode);
            string elevatedDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetUINameFromQuestionSectionAndTag(
                XVDataRes.ResQuestSection.Foundation, "E"), _pXVData.ProfileCode);
            string elStiltsDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetUINameFromQuestionSectionAndTag(
                XVDataRes.ResQuestSection.Foundation, "ES"), _pXVData.ProfileCode);

            //for each item in the picklist, see if we need to wire a checkbox to an event
            for (int cnt = 0; cnt < _pklstFoundationType._picklistItemList.Count; ++cnt)
            {
                // Items are compared by their normalized text, not their key, so an item whose
                // text does not match a translated description gets no handler.
                PicklistItem item = pklItemList[cnt];
                string itemDesc = PicklistItemDesc(item);

                //put the basement item through basement logic
                if ((itemDesc == basementDesc) ||
                    (itemDesc == hgtBasementDesc))
                {
                    //if there's a basement checked, check something in the percent basement finished section
                    if ((_pXVData.GetPercentStructType(QualityWizardPointSystem.GetProfileTag(5)) == 0))
                    {
                        //wire everything up
                        item.CheckBoxCheckedChanged -= new CheckBoxCheckedChangedEventHandler
                            (_basement_CheckBoxChanged);
                        item.CheckBoxCheckedChanged += new
                            CheckBoxCheckedChangedEventHandler(_basement_CheckBoxChanged); ;
                    }
                    else
                    {
                        // For bi-level estimates the percent row is always shown, so the basement
                        // handlers are detached and the checkboxes no longer toggle it.
                        item.CheckBoxCheckedChanged -= new CheckBoxCheckedChangedEventHandler
                            (_basement_CheckBoxChanged);
                    }
                }
                else if (itemDesc == elevatedDesc)
                {
                    // These handlers are added without a prior removal, so each call of this
                    // method adds one more.
                    item.CheckBoxCheckedChanged += new CheckBoxCheckedChangedEventHandler
                        (_elevated_CheckBoxChanged);
                }
                else if (itemDesc == elStiltsDesc)
                {
                    item.CheckBoxCheckedChanged += new CheckBoxCheckedChangedEventHandler
                        (_stilts_CheckBoxChanged);
                }
            }

            // apply logic when just wiring up
            for (int cnt = 0; cnt < _pklstFoundationType._picklistItemList.Count; ++cnt)
            {
                PicklistItem item = pklItemList[cnt];
                string itemDesc = PicklistItemDesc(item);

                //get keys
                if ((itemDesc == basementDesc) ||
                    (itemDesc == hgtBasementDesc))
                {
                    //if there's a basement checked, check something in the percent basement finished section
                    if ((_pXVData.GetPercentStructType(QualityWizardPointSystem.GetProfileTag(5)) == 0))
                    {
                        // Applies the current check state at once, without waiting for the user to
                        // click.
                        _basement_CheckBoxChanged(item, new EventArgs());
                    }
                }
                else if (itemDesc == elevatedDesc)
                {
                    _elevated_CheckBoxChanged(item, new EventArgs());
                }
                else if (itemDesc == elStiltsDesc)
                {
                    _stilts_CheckBoxChanged(item, new EventArgs());
                }
            }
        }

        // The picklist text has "&" doubled and may carry the SF-detail asterisk, so both are
        // undone to compare it with the translated descriptions.
        private static string PicklistItemDesc(PicklistItem item)
        {
            // Example: a checkbox text "* Basement && Cellar" becomes "Basement & Cellar".
            return item.CheckBoxText.Replace("&&", "&").Replace("*", "").Trim();
        }

        /// <summary>
        /// Passes the change on to BasementCheckedChanged, which scans all basement tags, not only
        /// the sender.
        /// </summary>
        private void _basement_CheckBoxChanged(object sender, EventArgs e)
        {
            BasementCheckedChanged(sender, e);
        }

        /// <summary>
        /// Finds the position of the question tagged "ES" and passes the picklist item at that
        /// position as the partner item. This relies on LoadFoundationTypes having added items in
        /// question order.
        /// </summary>
        private void _elevated_CheckBoxChanged(object sender, EventArgs e)
        {
            // find the item in the picklist by looking for the tag "ES" in the questions array
            List<PicklistItem> picklistItemList = this._pklstFoundationType._picklistItemList;
            XV.Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Foundation);
            ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;
            ABPairSet sectionFilter = new ABPairSet();
            int questionCount = questions.Count;
            int index = 0;

            XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)
                XVDataRes.ResQuestSection.Foundation]);

            for (; index < questionCount; index++)
            {
                string tag = questions[index].Tag;

                if (tag == "ES")
                {
                    break;
                }
            }

            // sender is the item whose checkbox changed; the found item is the second one tested
            // by ElevatedCheckedChanged.
            ElevatedCheckedChanged(sender, e, picklistItemList[index]);
        }

        /// <summary>
        /// Same lookup as _elevated_CheckBoxChanged but for the question tagged "E", and it calls
        /// StiltsCheckedChanged.
        /// </summary>
        private void _stilts_CheckBoxChanged(object sender, EventArgs e)
        {
            // find the item in the picklist by looking for the tag "E" in the questions array
            List<PicklistItem> picklistItemList = this._pklstFoundationType._picklistItemList;
            XV.Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Foundation);
            ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;
            ABPairSet sectionFilter = new ABPairSet();
            int questionCount = questions.Count;
            int index = 0;

            XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)
                XVDataRes.ResQuestSection.Foundation]);

            for (; index < questionCount; index++)
            {
                string tag = questions[index].Tag;

                if (tag == "E")
                {
                    break;
                }
            }

            StiltsCheckedChanged(sender, e, picklistItemList[index]);
        }

        /// <summary>
        /// Opens the square-footage detail dialog modally. Cancelling leaves everything as it was.
        /// On OK the dialog's values are pushed into the data object, and the bi-level layout, the
        /// basement handlers, the "B"/"HB" locks, the percent spinner and the edit panel are
        /// refreshed in that order from the new entries.
        /// </summary>
        private void _lnkLblEditSFDetail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (ResSFDetail detail = new ResSFDetail())
            {
                detail.Initialize(_pXVData, _pXVWrit);
                if (DialogResult.OK !=
                    detail.ShowDialog(this))
                {
                    return;
                }

                // Square footage, profile tags, attic percent and foundation values are written
                // before the UI refresh, because the refresh steps read the data object.
                _pXVData.PutSquareFootageValues();
                _pXVData.PutProfileTags();
                _pXVData.PutAtticPercentFinishedValue();
                _pXVData.PutFoundationValues();

                this.DoBiLevelCustomizations();
                this.WireEventsForFoundationTypePicklist();
                this.SetBasementCustomizationsFromSFDetail();
                this.SetBasementPctFinishedCustomizations();
                // Last, because it also runs AdjustHeights after the panel's visibility may have
                // changed.
                this.SetSFEditDetailPnlEnabled();
            }
        }

        /// <summary>
        /// Same pattern as LoadFoundationTypes but for the FoundationMaterial section and its own
        /// filter. It has no wiring or SF-detail step, and descriptions are added without doubling
        /// "&amp;".
        /// </summary>
        private void LoadFoundationMaterials()
        {
            _pklstFoundationMaterial.UpDownIncrement = 5;
            _pklstFoundationMaterial.UpDownDecrement = 1;

            // get the Foundation Material questions
            XV.Questions questions = _pXVData.GetQuestions((int)
                XVDataRes.ResQuestSection.FoundationMaterial);

            ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;
            ABPairSet sectionFilter = new ABPairSet();
            int questionCount = questions.Count;

            XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)
                XVDataRes.ResQuestSection.FoundationMaterial]);

            for (int i = 0; i < questionCount; i++)
            {
                bool isCheckBoxChecked = true;
                double newValue = 0;

                // get info for each question in the picklist
                string tag = questions[i].Tag;
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);
                string group = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Group, _pXVData.ProfileCode);
                // get the answer from the document
                ABPair pair = new ABPair(tag, 0);
                xvars.GetAnswer(sectionFilter, pair);
                newValue = pair.Answer.GetDouble();

                // add the item to the picklist
                if (String.Compare(group, "") == 0)
                {
                    PopulateFoundationMaterialsPicklist(desc, tag, newValue, isCheckBoxChecked);
                }
                else
                {
                    PopulateFoundationMaterialsPicklist(group, desc, tag, newValue, isCheckBoxChecked);
                }
            }

            _pklstFoundationMaterial.SetPropertiesForTwoColumns(true);
            // The total is computed after all items are added; CheckWallMaterialsEnabled compares
            // it with 100.
            _pklstFoundationMaterial.SetTotalPercent();
        }

        private void PopulateFoundationMaterialsPicklist(string desc, string tag, double newValue, bool showAlways)
        {
             _pklstFoundationMaterial.AddPicklistItem(desc, tag, newValue, showAlways);
        }

        private void PopulateFoundationMaterialsPicklist(string category, string type, string tag, double newValue, bool showAlways)
        {
            _pklstFoundationMaterial.AddPicklistItem(category, type, tag, newValue, showAlways);
        }


        /// <summary>
        /// Refills the quality combo from GetQualities(true, false, false) and selects the entry
        /// whose tag equals the stored basement quality, or the first entry if none matches. The
        /// matched tag becomes the baseline that SaveOverallBasementQuality compares against. If
        /// several tags match, the last one wins.
        /// </summary>
        public void LoadOverallBasementQuality()
        {
            _cmbBasementQuality.Items.Clear();

            Questions qualities = _pXVData.GetQualities(true, false, false);
            int qualityCount = qualities.Count;
            string loadedQuality = _pXVData.BasementQuality;
            int selectedItem = 0;

            for (int i = 0; i < qualityCount; i++)
            {
                string tag = qualities[i].Tag;
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(qualities[i].Desc, _pXVData.ProfileCode);

                _cmbBasementQuality.Items.Add(desc);

                if (tag == loadedQuality)
                {
                    selectedItem = i;
                    _pXVData.GetLoadedBasementQuality = tag;
                }
            }

            // An empty combo rejects any SelectedIndex other than -1, so the selection is set only
            // when there are items.
            if (_cmbBasementQuality.Items.Count > 0)
            {
                _cmbBasementQuality.SelectedIndex = selectedItem;
            }

            AdjustDropdownWidth(_cmbBasementQuality);
        }

        /// <summary>
        /// Widens the dropdown list to the widest item text, adding SCROLL_BAR_ADJUST when the list
        /// has more items than it shows at once. Example: a 180-pixel item in a 99-pixel combo with
        /// a scroll bar gives a DropDownWidth of 200. The width never shrinks and is never set
        /// below the combo's own width.
        /// </summary>
        private void AdjustDropdownWidth(ComboBox cb)
        {
            int maxStringSize = 0;
            foreach (object item in cb.Items)
            {
                // get each item to string
                string strItem = item.ToString();
                if (strItem.Length > 0)
                {
                //  get its width using DropDown font next get the length with the rendered text
                    int itemsWidth = TextRenderer.MeasureText(strItem, cb.Font).Width;

                // account for a vertical scrollbar
                    if (cb.Items.Count > cb.MaxDropDownItems)
                    {
                        itemsWidth = itemsWidth + SCROLL_BAR_ADJUST;
                    }

                // if the new width exceeds the maximum string size and the DropDownWidth, 
                // update the DropDownWidth property
                    if ((itemsWidth > maxStringSize) &&
                        (itemsWidth > cb.Width) && 
                        (itemsWidth > cb.DropDownWidth))
                    {
                        cb.DropDownWidth = itemsWidth;
                        maxStringSize = itemsWidth;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the spinner step to up 5 and down 1, loads the stored percent and records it as the
        /// save baseline. When SF detail entries exist, the spinner is enabled unless exactly one
        /// below-grade entry is returned. SetBasementPctFinishedCustomizations then applies the
        /// final enabled state and asterisk, and the edit panel is updated.
        /// </summary>
        private void LoadPercentOfBasementFinished()
        {
            _upDownPercentBasementFinished.Increment = 5;
            _upDownPercentBasementFinished.Decrement = 1;

            // set the count spin box with the value that came in from initexvar array
            int percentBasementFinished = _pXVData.PercentBasementFinished;
            _upDownPercentBasementFinished.Value = percentBasementFinished;
            // Baseline compared with the spinner value in SavePercentOfBasementFinished.
            _pXVData.GetLoadedPercentBasementFinished = percentBasementFinished;

            // find out if the initExVar array is used for setting the upDown value
            Ixrerio.Data.ProjDoc.XVSqFtDetailsDoc sfDetailCollection = _pXVData.NewXVDoc.XVSqFtDetails;

            if (sfDetailCollection.Count > 0)
            {
                List<XVSqFtDetailDoc> list = XVData.GetSFDetailItems(sfDetailCollection,
                    XVSqFtUtil.GradeType.Below);

                bool enabled = !(list.Count == 1);

                _upDownPercentBasementFinished.Enabled = enabled;
                _lblBsmPerFinAsterisk.Visible = (!enabled && _upDownPercentBasementFinished.Visible);
            }

            SetBasementPctFinishedCustomizations();
            SetSFEditDetailPnlEnabled();
        }

        // set the spinbox from initexVar values.
        private void LoadAveragePostHeight()
        {
            // Stored in inches but edited in whole feet; integer division drops the rest. Example:
            // 100 inches gives 8 feet, which saves back as 96.
            int avgHeightInInches = _pXVData.AvgHeightOfPosts;
            int avgHeightInFeet = avgHeightInInches / 12;

            _upDownAveragePostHeight.Value = avgHeightInFeet;
        }

        /// <summary>
        /// Enables foundation materials only while at least one of the six listed type keys has a
        /// value above zero. Example: B = 60 and CR = 40 enable it; all six at zero disable it and
        /// clear its error icons.
        /// </summary>
        private void CheckWallMaterialsEnabled()
        {
            // enable the foundation percentages if any one of the following has a non zero
            // value: foundation type - basement, foundation type - crawl space,
            // foundation type - stilts, foundation type - elevated,
            // foundation type - piling supported
            if ((_pklstFoundationType.GetValueByKey("B") > 0) ||
                (_pklstFoundationType.GetValueByKey("CR") > 0) ||
                (_pklstFoundationType.GetValueByKey("E") > 0) ||
                (_pklstFoundationType.GetValueByKey("ES") > 0) ||
                (_pklstFoundationType.GetValueByKey("PIL") > 0) ||
                (_pklstFoundationType.GetValueByKey("HB") > 0))
            {
                _pklstFoundationMaterial.Enabled = true;
                _lblFoundationMaterial.Enabled = true;

                // Error icons are turned on when materials do not total 100 and errors are due;
                // this method never turns them off in the enabled case.
                if ((_pXVWrit.GetResultsPageSeen() || !_firstTime) &&
                    _pklstFoundationMaterial.GetTotalPercent() != 100)
                {
                    this._pklstFoundationMaterial.ShowErrorIcons = true;
                }
            }
            else
            {
                // else disable it
                _pklstFoundationMaterial.Enabled = false;
                _lblFoundationMaterial.Enabled = false;
                this._pklstFoundationMaterial.ShowErrorIcons = false;
            }
        }

        /// <summary>
        /// Treats any value above zero from GetPercentStructType as bi-level; zero or below counts
        /// as not bi-level.
        /// </summary>
        public void DoBiLevelCustomizations()
        {
            bool isBiLevel = _pXVData.GetPercentStructType(QualityWizardPointSystem.GetProfileTag(5)) > 0;
            SetBiLevelCustomizations(isBiLevel);
        }

        /// <summary>
        /// Attaches the edit-tracking and focus-name handlers. LoadData calls it on every load, so
        /// a second load attaches them a second time.
        /// </summary>
        private void WireUpEvents()
        {
            _pklstFoundationType.PicklistChanged += new PicklistChangedEventHandler(_pklstFoundationType_Changed);
            _upDownPercentBasementFinished.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownPercentBasementFinished_ValueChanged);
            _upDownAveragePostHeight.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownAveragePostHeight_ValueChanged);
            _pklstFoundationMaterial.PicklistChanged += new PicklistChangedEventHandler(_pklstFoundationMaterial_Changed);
            _cmbBasementQuality.SelectedIndexChanged += new EventHandler(_cmbBasementQuality_SelectedIndexChanged);
            _pklstFoundationMaterial.GotFocus += new EventHandler(_pklstFoundationMaterial_GotFocus);
            _pklstFoundationType.GotFocus += new EventHandler(_pklstFoundationType_GotFocus);
            _upDownAveragePostHeight.GotFocus += new EventHandler(_upDownAveragePostHeight_GotFocus);
            _upDownPercentBasementFinished.GotFocus += new EventHandler(_upDownPercentBasementFinished_GotFocus);
            _cmbBasementQuality.GotFocus += new EventHandler(_cmbBasementQuality_GotFocus);
        }

        /// <summary>
        /// Records the edited tag in the Foundation section unless loading. The material enabling
        /// is refreshed in every case, because a type value crossing zero changes whether materials
        /// apply.
        /// </summary>
        private void _pklstFoundationType_Changed(object sender, PicklistChangedEventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.PutQuestionSectionEdited((int)
                    XVDataRes.ResQuestSection.Foundation, true);
                _pXVData.PutTagEditedForQuestionSection((int)
                    XVDataRes.ResQuestSection.Foundation, e.Tag, true);

                SetChanged();
            }
            CheckWallMaterialsEnabled();
        }

        /// <summary>
        /// The percent-finished spinner is tracked under the FoundationMaterial section with the
        /// tag "FIN".
        /// </summary>
        private void _upDownPercentBasementFinished_ValueChanged(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.PutQuestionSectionEdited((int)
                    XVDataRes.ResQuestSection.FoundationMaterial, true);
                _pXVData.PutTagEditedForQuestionSection((int)
                    XVDataRes.ResQuestSection.FoundationMaterial, "FIN", true);

                SetChanged();
            }
        }

        /// <summary>
        /// The post-height spinner is tracked under the FoundationMaterial section with the tag
        /// "APH".
        /// </summary>
        private void _upDownAveragePostHeight_ValueChanged(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.PutQuestionSectionEdited((int)
                    XVDataRes.ResQuestSection.FoundationMaterial, true);
                _pXVData.PutTagEditedForQuestionSection((int)
                    XVDataRes.ResQuestSection.FoundationMaterial, "APH", true);

                SetChanged();
            }
        }

        private void _pklstFoundationMaterial_Changed(object sender, PicklistChangedEventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.PutQuestionSectionEdited((int)
                    XVDataRes.ResQuestSection.FoundationMaterial, true);
                _pXVData.PutTagEditedForQuestionSection((int)
                    XVDataRes.ResQuestSection.FoundationMaterial, e.Tag, true);

                SetChanged();
            }
        }

        /// <summary>
        /// The quality combo is tracked as a structure variable, not a question tag;
        /// SaveOverallBasementQuality checks this flag outside interview mode.
        /// </summary>
        private void _cmbBasementQuality_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.PutStructVarEdited((int)
                    XVDataRes.ResStructVar.BasementQuality, true);
                SetChanged();
            }
        }

        /// <summary>
        /// Makes this card the writer's focus section unless setting it is suspended, then always
        /// clears the suspension. A suspension therefore covers exactly one focus event. The event
        /// is forwarded with the original sender.
        /// </summary>
        private void OnFoundationSectionGotFocus(object sender, EventArgs e)
        {
            if (!_pXVWrit.GetSuspendSettingFocusSection())
            {
                _pXVWrit.FocusSection = this;
            }

            _pXVWrit.PutSuspendSettingFocusSection(false);

            // echo event up to people listening outside of control
            EventHandler handler = FoundationSectionGotFocus;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Stores the focused control's name so SetFocusControl can restore focus to it by name
        /// later.
        /// </summary>
        private void _pklstFoundationMaterial_GotFocus(object sender, EventArgs e)
        {
            this._pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _pklstFoundationType_GotFocus(object sender, EventArgs e)
        {
            this._pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _upDownAveragePostHeight_GotFocus(object sender, EventArgs e)
        {
            this._pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _upDownPercentBasementFinished_GotFocus(object sender, EventArgs e)
        {
            this._pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        /// <summary>
        /// Initialize attaches no section-focus handler to the combo, so this one does both jobs.
        /// </summary>
        private void _cmbBasementQuality_GotFocus(object sender, EventArgs e)
        {
            this.OnFoundationSectionGotFocus(sender, e);
            this._pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        /// <summary>
        /// Marks the writer as changed and flags quality points for recalculation; every user edit
        /// routed through the change handlers ends here.
        /// </summary>
        private void SetChanged()
        {
            _pXVWrit.SetChanged();
            _pXVData.ShouldCalculateQualityPoints = true;
        }

		#endregion

		#region Save

		/// <summary>
		/// Writes all five parts back to the document. After the first save, error icons become
		/// possible. For residential estimates the saved input is compared with the loaded
		/// baseline, Foundation first and FoundationMaterial only if needed, and the baseline is
		/// then reset. For condo estimates every foundation value is cleared instead.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
            using (WaitIndicator wait = new WaitIndicator())
            {
                SaveFoundationTypes(clearPicklists);
                SaveFoundationMaterials(clearPicklists);
                SaveOverallBasementQuality();
                SavePercentOfBasementFinished();
                SaveAveragePostHeight();

                if (_firstTime)
                {
                    _firstTime = false;
                }

                if (_pXVData.IsResidential)
                {
                    // Once the flag is set it stays set here; the comparisons run only while it is
                    // still false.
                    if (!_pXVData.ReapplyNonFoundationDefaults)
                    {
                        ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;

                        _pXVData.PutReapplyNonFoundationDefaults(
                            _pXVData.GetLoadedInputData, xvars, XVDataRes.ResQuestSection.Foundation
                            );

                        // The material comparison runs only if the Foundation comparison did not
                        // already set the flag.
                        if (!_pXVData.ReapplyNonFoundationDefaults)
                        {
                            _pXVData.PutReapplyNonFoundationDefaults(
                                _pXVData.GetLoadedInputData, xvars, XVDataRes.ResQuestSection.FoundationMaterial
                                );
                        }

                        // The current input becomes the new baseline, so the next save compares
                        // against what was just saved.
                        _pXVData.GetLoadedInputData = xvars;
                    }
                }
                else if (_pXVData.IsCondoBWI)
                {
                    // The condo card accepts no foundation input, so all stored foundation answers
                    // are removed.
                    _pXVData.ClearFoundationType();
                    _pXVData.ClearBasementQuality();
                    _pXVData.ClearPercentBasementFinished();
                    _pXVData.ClearAveragePostHeight();
                    _pXVData.ClearFoundationMaterial();
                }
            }
		}

        /// <summary>
        /// For residential estimates, saves one answer per Foundation question, with the picklist's
        /// value for that tag converted to int. Clearing the picklist happens for any estimate type
        /// when asked.
        /// </summary>
        private void SaveFoundationTypes(bool clearPicklists)
        {
            // save residential data
            if (_pXVData.IsResidential)
            {
                // get the Foundation Types questions
                XV.Questions questions = _pXVData.GetQuestions((int)
                    XVDataRes.ResQuestSection.Foundation);

                ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;
                ABPairSet sectionFilter = new ABPairSet();
                int questionCount = questions.Count;

                XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)
                    XVDataRes.ResQuestSection.Foundation]);

                for (int i = 0; i < questionCount; ++i)
                {
                    // save
                    string tag = questions[i].Tag;
                    int value = _pklstFoundationType.GetValueByKey(tag);

                    ABPair pair = new ABPair(tag, value);
                    xvars.SaveAnswer(sectionFilter, pair);
                }
            }

            if (clearPicklists)
            {
                _pklstFoundationType.ClearPicklist();
            }
        }

        /// <summary>
        /// Same as SaveFoundationTypes for the FoundationMaterial section and its picklist.
        /// </summary>
        private void SaveFoundationMaterials(bool clearPicklists)
        {
            if (_pXVData.IsResidential)
            {
                // get the Foundation Material questions
                XV.Questions questions = _pXVData.GetQuestions((int)
                    XVDataRes.ResQuestSection.FoundationMaterial);

                ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;
                ABPairSet sectionFilter = new ABPairSet();
                int questionCount = questions.Count;

                XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)
                    XVDataRes.ResQuestSection.FoundationMaterial]);

                for (int i = 0; i < questionCount; i++)
                {
                    // save
                    string tag = questions[i].Tag;
                    int value = _pklstFoundationMaterial.GetValueByKey(tag);

                    ABPair pair = new ABPair(tag, value);
                    xvars.SaveAnswer(sectionFilter, pair);
                }
            }

            if (clearPicklists)
            {
                _pklstFoundationMaterial.ClearPicklist();
            }
        }

        /// <summary>
        /// In interview mode the combo is always saved; in other modes only when the user changed
        /// it. The displayed text is turned back into a real description and matched against
        /// GetQualities(true, true, false). The matching tag is stored and compared with the loaded
        /// baseline, which it then replaces. With no matching description nothing is written.
        /// </summary>
        public void SaveOverallBasementQuality()
        {
            if (_pXVData.IsResidential)
            {
                if (_pXVWrit.CurrentModeIsInterview || (!_pXVWrit.CurrentModeIsInterview &&
                    _pXVData.GetStructVarEdited((int)
                    XVDataRes.ResStructVar.BasementQuality)))
                {
                    string quality = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbBasementQuality.Text, _pXVData.ProfileCode);
                    Questions questions = _pXVData.GetQualities(true, true, false);
                    int questionCount = questions.Count;

                    for (int i = 0; i < questionCount; i++)
                    {
                        string desc = questions[i].Desc;

                        if (desc == quality)
                        {
                            string tag = questions[i].Tag;

                            _pXVData.PutBasementQuality(tag);
                            _pXVData.PutReapplyNonFoundationDefaults(
                                _pXVData.GetLoadedBasementQuality, tag
                                );
                            _pXVData.GetLoadedBasementQuality = tag;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the spinner value, lets the data object compare it with the loaded baseline, then
        /// makes it the new baseline.
        /// </summary>
        private void SavePercentOfBasementFinished()
        {
            if (_pXVData.IsResidential)
            {
                int percentBasementFinished = _upDownPercentBasementFinished.Value;

                _pXVData.PercentBasementFinished = percentBasementFinished;
                _pXVData.PutReapplyNonFoundationDefaults(
                    _pXVData.GetLoadedPercentBasementFinished, percentBasementFinished
                    );
                _pXVData.GetLoadedPercentBasementFinished = percentBasementFinished;
            }
        }

        /// <summary>
        /// Converts whole feet back to inches. Example: 8 gives 96.
        /// </summary>
        private void SaveAveragePostHeight()
        {
            if (_pXVData.IsResidential)
            {
                int avgHeightInFeet = _upDownAveragePostHeight.Value;
                int avgHeightInInches = avgHeightInFeet * 12;
                _pXVData.AvgHeightOfPosts = avgHeightInInches;
            }
        }

		#endregion

        #region ValidatePage

        /// <summary>
        /// Returns null when there is no error, or one PageErrorInfo chaining every failure.
        /// Foundation types are checked first. Materials are checked only while at least one of the
        /// six type keys has a stored percentage above zero, the same rule
        /// CheckWallMaterialsEnabled uses for the picklist.
        /// </summary>
        public PageErrorInfo ValidatePage(int pageID)
        {
            if (_pXVData.IsCondoBWI)
            {
                // no error can be found since users cannot change anything in this page
                return null;
            }

            PageErrorInfo pei = null;

            ABSymbolTree3Doc xvars = _pXVData.EstData.Info.XpertVars;

            // Both ValidateSection checks read the stored input variables, not the controls, so
            // SaveData must run first for on-screen edits to be validated.
            if (!_pXVData.ValidateSection(xvars, (int)XVDataRes.ResQuestSection.Foundation,
                _pXVData.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.Foundation),
                false, false))
            {
                // percent doesn't total 100%
                pei = AddPageErrorInfo(pei, pageID, _pklstFoundationType,
                    XVRS.THE_FOUNDATION_TYPE_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT);
            }
            if ((_pXVData.GetPercentFoundConstr("B") > 0) ||
                (_pXVData.GetPercentFoundConstr("CR") > 0) ||
                (_pXVData.GetPercentFoundConstr("E") > 0) ||
                (_pXVData.GetPercentFoundConstr("ES") > 0) ||
                (_pXVData.GetPercentFoundConstr("PIL") > 0) ||
                (_pXVData.GetPercentFoundConstr("HB") > 0))
            {
                if (!_pXVData.ValidateSection(xvars, (int)XVDataRes.ResQuestSection.FoundationMaterial,
                    _pXVData.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.FoundationMaterial),
                    false, false))
                {
                    // percent doesn't total 100%
                    pei = AddPageErrorInfo(pei, pageID, _pklstFoundationMaterial,
                        XVRS.THE_FOUNDATION_MATERIAL_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT);
                }
            }
            return pei;
        }

        /// <summary>
        /// The first error creates the info object with its focus control; later errors are
        /// appended to it, so the result keeps every message.
        /// </summary>
        private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
        {
            if (info == null)
            {
                info = new PageErrorInfo(pageID, focusControl, message);
            }
            else
            {
                info.AddToList(pageID, focusControl, message);
            }
            return info;
        }
        #endregion

        #region IXvInputSection Members (SetFocusControl, SetOnLoad)

        /// <summary>
        /// Looks up the stored control name among the direct children of this control's first child
        /// and focuses the first control with that name. It does nothing when no name matches.
        /// </summary>
        public void SetFocusControl()
        {
            string controlName = _pXVWrit.GetFocusControlName();
            Control ctrl = null;
            Control[] parentArray = new Control[1];
            this.Controls.CopyTo(parentArray, 0);
            Control parent = parentArray[0];
            int parentControlCount = parent.Controls.Count;
            Control[] controlArray = new Control[parentControlCount];
            parent.Controls.CopyTo(controlArray, 0);
            for (int i = 0; i < parentControlCount; ++i)
            {
                ctrl = controlArray[i];

                string aCtrlName = ctrl.Name;
                if (aCtrlName == controlName)
                {
                    ctrl.Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// Lets a caller suppress edit tracking while it changes values programmatically; the
        /// caller must set it back to false afterwards.
        /// </summary>
        public void SetOnLoad(bool onLoad)
        {
            this._onLoad = onLoad;
        }

        #endregion
    }
}
