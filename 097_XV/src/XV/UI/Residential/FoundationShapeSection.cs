/*
 * A WinForms section that shows a home's foundation shape, property slope and a walk-out flag,
 * reads them from an XVDataRes object and writes them back as weighted answers. Initialize must
 * run first to store the data and writer objects; LoadData then fills the two lists from the
 * section's questions, selects the stored values, and subscribes change handlers only after the
 * values are set. User edits mark the writer changed and flag question sections as edited.
 * SaveData maps display text back to question descriptions and saves every tag with 100 for the
 * chosen entry and 0 for the rest. ValidatePage and the two error providers report missing
 * choices, and focus handlers record the focused control and section in the writer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Core.Sys;

namespace XV.UI.Residential
{
    /// <summary>
    /// Holds a single Card that contains every input; SetFocusControl relies on that card being
    /// this control's only child.
    /// </summary>
    public class FoundationShapeSection : UserControl
    {
        #region Data
        /// <summary>
        /// Set true by Initialize and cleared by the first SaveData; while it is true and the
        /// results page has not been seen, missing-choice error icons stay hidden.
        /// </summary>
        private bool _firstTime;
        /// <summary>
        /// Also decides whether the load methods add list items, so the combo boxes are filled only
        /// on the first LoadData and later loads just reselect.
        /// </summary>
        private bool _initialized;  // after programmatically initialized, any action is intentional by the user
        private bool _onLoad;  // set only while loading data so we don't set the page changed
        private XVDataRes _pXVData;
        private XVWriterRes _pXVWrit;

        protected Core.UI.Card _crdFoundationShape;
        protected ComboBox _cmbHomeFoundation;
        protected Label _lblHomeFoundation;
        protected Label _lblPropertySlope;
        protected ComboBox _cmbPropertySlope;
        protected CheckBox _chkWalkOut;
        private Label _lblWalkOutSlope;
        public ErrorProvider _epShape;
        public ErrorProvider _epSlope;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Construction
        /// <summary>
        /// Double buffering with user painting reduces flicker. LanguageReplacer runs after
        /// InitializeComponent so that the child controls it is given already exist.
        /// </summary>
        public FoundationShapeSection()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }
        #endregion

        #region Interface

        /// <summary>
        /// Stores the data and writer objects that every other method dereferences, so it must be
        /// called before LoadData, SaveData or ValidatePage. The GotFocus subscriptions here feed
        /// OnFoundationShapeSectionGotFocus.
        /// </summary>
        public void Initialize(XVDataRes xvData, XVWriterRes xvWrit)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;
            _firstTime = true;
            _cmbHomeFoundation.GotFocus += new EventHandler(HomeFoundationGotFocus);
            _cmbPropertySlope.GotFocus += new EventHandler(PropertySlopeGotFocus);
            _chkWalkOut.GotFocus += new EventHandler(WalkOutGotFocus);
        }

        #endregion

        #region Base Class Overrides            
        /// <summary>
        /// The error providers were created with the components container, so disposing the
        /// container disposes them as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Builds the layout. The Suspend/Resume and BeginInit/EndInit calls are paired so that
        /// layout and error-provider setup are applied once at the end. All six child controls are
        /// added to the card, not to this control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._crdFoundationShape = new Core.UI.Card();
            this._lblWalkOutSlope = new Label();
            this._chkWalkOut = new CheckBox();
            this._cmbPropertySlope = new ComboBox();
            this._cmbHomeFoundation = new ComboBox();
            this._lblHomeFoundation = new Label();
            this._lblPropertySlope = new Label();
            this._epShape = new ErrorProvider(this.components);
            this._epSlope = new ErrorProvider(this.components);
            this._crdFoundationShape.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._epShape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epSlope)).BeginInit();
            this.SuspendLayout();

            // WALKOUT SLOPE
            this._lblWalkOutSlope.FlatStyle = FlatStyle.System;
            this._lblWalkOutSlope.Location = new System.Drawing.Point(118, 80);
            this._lblWalkOutSlope.Name = "_lblWalkOutSlope";
            this._lblWalkOutSlope.Size = new System.Drawing.Size(460, 42);
            this._lblWalkOutSlope.TabIndex = 19;
            this._lblWalkOutSlope.Text = "If this home is on a lot just steep enough for a \"walk out\" basement, it is not recommended to use the \"Steep\" slope option.  Use the \"None\" or \"Moderate\" option instead.";
            // 
            // _chkWalkOut
            // 
            this._chkWalkOut.AutoSize = true;
            this._chkWalkOut.CheckAlign = ContentAlignment.MiddleRight;
            this._chkWalkOut.FlatStyle = FlatStyle.System;
            this._chkWalkOut.Location = new System.Drawing.Point(341, 58);
            this._chkWalkOut.Name = "_chkWalkOut";
            this._chkWalkOut.RightToLeft = RightToLeft.No;
            this._chkWalkOut.Size = new System.Drawing.Size(81, 18);
            this._chkWalkOut.TabIndex = 18;
            this._chkWalkOut.Text = "Walk-out?";
            this._chkWalkOut.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _cmbPropertySlope
            // 
            this._cmbPropertySlope.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cmbPropertySlope.Location = new System.Drawing.Point(143, 56);
            this._cmbPropertySlope.Name = "_cmbPropertySlope";
            this._cmbPropertySlope.Size = new System.Drawing.Size(192, 21);
            this._cmbPropertySlope.TabIndex = 1;
            // 
            // _cmbHomeFoundation
            // 
            this._cmbHomeFoundation.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cmbHomeFoundation.Location = new System.Drawing.Point(143, 29);
            this._cmbHomeFoundation.Name = "_cmbHomeFoundation";
            this._cmbHomeFoundation.Size = new System.Drawing.Size(192, 21);
            this._cmbHomeFoundation.TabIndex = 0;
            // 
            // _lblHomeFoundation
            // 
            this._lblHomeFoundation.FlatStyle = FlatStyle.System;
            this._lblHomeFoundation.Location = new System.Drawing.Point(16, 32);
            this._lblHomeFoundation.Name = "_lblHomeFoundation";
            this._lblHomeFoundation.Size = new System.Drawing.Size(118, 16);
            this._lblHomeFoundation.TabIndex = 0;
            this._lblHomeFoundation.Text = "Home foundation:";
            this._lblHomeFoundation.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _lblPropertySlope
            // 
            this._lblPropertySlope.FlatStyle = FlatStyle.System;
            this._lblPropertySlope.Location = new System.Drawing.Point(16, 58);
            this._lblPropertySlope.Name = "_lblPropertySlope";
            this._lblPropertySlope.Size = new System.Drawing.Size(126, 35);
            this._lblPropertySlope.TabIndex = 0;
            this._lblPropertySlope.Text = "Property slope:";
            this._lblPropertySlope.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _epShape
            // 
            this._epShape.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this._epShape.ContainerControl = this;
            // 
            // _epSlope
            // 
            this._epSlope.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this._epSlope.ContainerControl = this;

            // 
            // _crdFoundationShape
            // 
            this._crdFoundationShape.CardBackColor = Color.White;
            this._crdFoundationShape.CardForeColor = System.Drawing.Color.Empty;
            this._crdFoundationShape.Collapsible = false;
            this._crdFoundationShape.Controls.Add(this._lblWalkOutSlope);
            this._crdFoundationShape.Controls.Add(this._chkWalkOut);
            this._crdFoundationShape.Controls.Add(this._cmbPropertySlope);
            this._crdFoundationShape.Controls.Add(this._cmbHomeFoundation);
            this._crdFoundationShape.Controls.Add(this._lblHomeFoundation);
            this._crdFoundationShape.Controls.Add(this._lblPropertySlope);
            this._crdFoundationShape.Dock = DockStyle.Top;
            this._crdFoundationShape.Location = new System.Drawing.Point(0, 4);
            this._crdFoundationShape.Name = "_crdFoundationShape";
            this._crdFoundationShape.Size = new System.Drawing.Size(581, 126);
            this._crdFoundationShape.TabIndex = 2;
            this._crdFoundationShape.TabStop = false;
            this._crdFoundationShape.Text = "Foundation Shape";

            // this
            this.Controls.Add(this._crdFoundationShape);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FoundationShapeSection";
            this.Padding = new Padding(0, 4, 0, 4);
            this.Size = new System.Drawing.Size(581, 130);
            this._crdFoundationShape.ResumeLayout(false);
            this._crdFoundationShape.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._epShape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epSlope)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Raised when any of the three inputs gains focus, after the writer's focus section has
        /// been updated.
        /// </summary>
        public event System.EventHandler FoundationShapeSectionGotFocus;

        private void HomeFoundationGotFocus(object sender, EventArgs e) { OnFoundationShapeSectionGotFocus(sender, e); }
        private void PropertySlopeGotFocus(object sender, EventArgs e) { OnFoundationShapeSectionGotFocus(sender, e); }
        private void WalkOutGotFocus(object sender, EventArgs e) { OnFoundationShapeSectionGotFocus(sender, e); }
        #endregion

        #region Control Loading, Wiring, and Population

        /// <summary>
        /// LoadData calls this with false when the writer is read-only, so the stored answers
        /// cannot be edited.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            this._chkWalkOut.Enabled = enabled;
            this._cmbHomeFoundation.Enabled = enabled;
            this._cmbPropertySlope.Enabled = enabled;
        }

        /// <summary>
        /// Loads the values, marks the section seen, applies read-only state and then wires events.
        /// _onLoad stays true throughout, so handlers subscribed by an earlier call do not mark the
        /// page changed when the loads reselect values.
        /// </summary>
        public void LoadData()
        {
            _onLoad = true;

            using (new Core.Sys.WaitIndicator())
            {
                LoadFoundationShape();
                LoadFoundationSlope();
                LoadWalkoutNoSlope();

                _initialized = true;
                _pXVData.PutUISectionSeen((int)XVDataRes.XDR_UI_SECTION.XDR_UI_FOUND_SHAPE, true);

                if (_pXVWrit.IsReadOnly)
                    SetEnabled(false);
                else
                    SetEnabled(true);

                WireUpEvents();
            }

            _onLoad = false;
        }

        /// <summary>
        /// A question's position i matches its combo position only because items were added in
        /// question order. Example: three questions, with the stored tag matching the second, give
        /// nIndex 1 and select the second entry. If no tag matches, nIndex stays -1 and the
        /// selection is cleared.
        /// </summary>
        private void LoadFoundationShape()
        {
            int nIndex = -1;
            string sFoundShape = _pXVData.FoundShape;
            Questions pQuests = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.FoundationShape);
            ABSymbolTree3Doc Scope = _pXVData.EstData.Info.XpertVars;
            ABPairSet SectionFilter = new ABPairSet();
            int nCount = pQuests.Count;

            XVData.CreateSectionFilter(SectionFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.FoundationShape]);

            for (int i = 0; i < nCount; i++)
            {
                string tag = pQuests[i].Tag;

                string foundShapeDisp = _pXVWrit.Translator.IHEldaVioRealToDisp(pQuests[i].Desc, _pXVData.ProfileCode);

                if (!_initialized)
                    _cmbHomeFoundation.Items.Add(foundShapeDisp);

                if (tag == sFoundShape)
                {
                    nIndex = i;
                    _pXVData.GetLoadedShape = tag;
                }
            }

            if (_cmbHomeFoundation.Items.Count > 0)
                _cmbHomeFoundation.SelectedIndex = nIndex;

            // Loading alone marks the shape section as edited. The slope section is marked edited
            // only by a user change.
            if (!_pXVData.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.FoundationShape))
                _pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.FoundationShape, true);
        }

        /// <summary>
        /// load the foundation slope
        /// first tag found in the set is the default tag
        /// </summary>
        private void LoadFoundationSlope()
        {
            // Unlike shape, an unmatched stored slope falls back to index 0, so the first listed
            // slope is shown.
            int nIndex = 0; // default
            string sFoundSlope = _pXVData.GetSlope();
            Questions pQuests = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.FoundationSlope);
            ABSymbolTree3Doc Scope = _pXVData.EstData.Info.XpertVars;
            ABPairSet SectionFilter = new ABPairSet();
            int nCount = pQuests.Count;

            XVData.CreateSectionFilter(SectionFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.FoundationSlope]);

            for (int i = 0; i < nCount; i++)
            {
                string tag = pQuests[i].Tag;

                string slopeDisp = _pXVWrit.Translator.IHEldaVioRealToDisp(pQuests[i].Desc, _pXVData.ProfileCode);

                if (!_initialized)
                    _cmbPropertySlope.Items.Add(slopeDisp);

                if (tag == sFoundSlope)
                {
                    nIndex = i;
                    _pXVData.GetLoadedSlope = tag;
                }
            }
            
            if (_cmbPropertySlope.Items.Count > 0)
                _cmbPropertySlope.SelectedIndex = nIndex;
        }

        private void LoadWalkoutNoSlope()
        {
            bool bWalkoutNoSlope = _pXVData.WalkoutNoSlope;

            _chkWalkOut.Checked = bWalkoutNoSlope;
        }

        /// <summary>
        /// Runs after the first population and selection, so the initial SelectedIndex and Checked
        /// assignments fire no change handlers. These GotFocus handlers are in addition to those
        /// added in Initialize.
        /// </summary>
        private void WireUpEvents()
        {
            _cmbHomeFoundation.SelectedIndexChanged += new EventHandler(_cmbHomeFoundation_SelectedIndexChanged);
            _cmbPropertySlope.SelectedIndexChanged += new EventHandler(_cmbPropertySlope_SelectedIndexChanged);
            _chkWalkOut.CheckedChanged += new EventHandler(_chkWalkOut_CheckChanged);

            _cmbHomeFoundation.GotFocus += new EventHandler(_cmbHomeFoundation_GotFocus);
            _cmbPropertySlope.GotFocus += new EventHandler(_cmbPropertySlope_GotFocus);
            _chkWalkOut.GotFocus += new EventHandler(_chkWalkOut_GotFocus);
        }
        #endregion

        #region Control Event Handling
        /// <summary>
        /// The error check runs even during load. A cleared selection shows the invalid-shape icon
        /// only once the results page has been seen or after a save; otherwise, or when a shape is
        /// selected, the icon is removed by setting an empty message.
        /// </summary>
        private void _cmbHomeFoundation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.FoundationShape, true);
                SetChanged();
            }
            if (_cmbHomeFoundation.SelectedIndex < 0 && (_pXVWrit.GetResultsPageSeen() || !_firstTime))
                _epShape.SetError(_cmbHomeFoundation, Ixrerio.Data.XVRes.XVRS.FOUNDATION_SHAPE_IS_INVALIDDOT);
            else
                _epShape.SetError(_cmbHomeFoundation, "");
        }

        /// <summary>
        /// Slope changes only flag the slope section and the page as changed; no error icon is
        /// managed here, since ValidatePage sets the slope icon.
        /// </summary>
        private void _cmbPropertySlope_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.FoundationSlope, true);
                SetChanged();
            }
        }

        private void _chkWalkOut_CheckChanged(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                // The walk-out answer is recorded as an edit in the foundation options question
                // section under tag "WO" (where XVDataRes keeps the walk-out value).
                _pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.FoundationOptions, true);
                _pXVData.PutTagEditedForQuestionSection((int)XVDataRes.ResQuestSection.FoundationOptions, "WO", true);
                SetChanged();
            }
        }

        /// <summary>
        /// The suspend flag is reset to false after every focus event, so one suspension skips
        /// exactly one update of the writer's FocusSection.
        /// </summary>
        private void OnFoundationShapeSectionGotFocus(object sender, EventArgs e)
        {
            if (!_pXVWrit.GetSuspendSettingFocusSection())
                _pXVWrit.FocusSection = this;
            _pXVWrit.PutSuspendSettingFocusSection(false);

            EventHandler handler = FoundationShapeSectionGotFocus;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Records the focused control's Name in the writer so that SetFocusControl can later find
        /// and refocus it; the slope and walk-out handlers below do the same.
        /// </summary>
        private void _cmbHomeFoundation_GotFocus(object sender, EventArgs e)
        {
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _cmbPropertySlope_GotFocus(object sender, EventArgs e)
        {
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _chkWalkOut_GotFocus(object sender, EventArgs e)
        {
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        /// <summary>
        /// Besides marking the writer changed, any user edit here requests a recalculation of
        /// quality points.
        /// </summary>
        private void SetChanged()
        {
            _pXVWrit.SetChanged();
            _pXVData.ShouldCalculateQualityPoints = true;
        }
        #endregion

        #region Data Saving
        /// <summary>
        /// The three saves run in order, and only then does _firstTime clear. For a condo BWI
        /// estimate, the freshly saved shape, slope and walk-out values are cleared afterwards, so
        /// they do not persist. The clearPicklists argument is not read.
        /// </summary>
        public void SaveData(bool clearPicklists)
        {
            using (new Core.Sys.WaitIndicator())
            {
                SaveFoundationShape();
                SaveFoundationSlope();
                SaveWalkoutNoSlope();

                if (_firstTime)
                    _firstTime = false;

                if (_pXVData.IsCondoBWI)
                {
                    _pXVData.ClearFoundationShape();
                    _pXVData.ClearFoundationSlope();
                    _pXVData.ClearFoundationWalkOut();
                }
            }
        }

        /// <summary>
        /// Only residential data is written. The selected display text is translated back to a
        /// description and compared with each question's Desc. Example: if four questions exist and
        /// the second matches, it is saved as 100 and the other three as 0; if nothing matches, all
        /// four are saved as 0.
        /// </summary>
        private void SaveFoundationShape()
        {
            if (_pXVData.IsResidential)
            {
                string sSel = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbHomeFoundation.Text, _pXVData.ProfileCode);

                Questions pQuests = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.FoundationShape);
                ABSymbolTree3Doc Scope = _pXVData.EstData.Info.XpertVars;
                ABPairSet SectionFilter = new ABPairSet();
                int nCount = pQuests.Count;
                string desc, tag;

                XVData.CreateSectionFilter(SectionFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.FoundationShape]);

                for (int i = 0; i < nCount; i++)
                {
                    desc = pQuests[i].Desc;

                    if (desc == sSel)
                    {
                        tag = pQuests[i].Tag;
                        ABPair answer2 = new ABPair(tag, 100);
                        Scope.SaveAnswer(SectionFilter, answer2);
                        _pXVData.GetLoadedShape = tag;
                    }
                    else
                    {
                        tag = pQuests[i].Tag;
                        ABPair answer2 = new ABPair(tag, 0);
                        Scope.SaveAnswer(SectionFilter, answer2);
                    }
                }
            }
        }

        /// <summary>
        /// Same weighting as shape. PutReapplyNonFoundationDefaults receives the previously loaded
        /// slope and the new tag, so GetLoadedSlope must be updated only after that call.
        /// </summary>
        private void SaveFoundationSlope()
        {
            if (_pXVData.IsResidential)
            {
                string sSel = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbPropertySlope.Text, _pXVData.ProfileCode);

                Questions pQuests = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.FoundationSlope);
                ABSymbolTree3Doc Scope = _pXVData.EstData.Info.XpertVars;
                ABPairSet SectionFilter = new ABPairSet();
                int nCount = pQuests.Count;
                string desc, tag;

                XVData.CreateSectionFilter(SectionFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.FoundationSlope]);

                for (int i = 0; i < nCount; i++)
                {
                    desc = pQuests[i].Desc;

                    if (desc == sSel)
                    {
                        tag = pQuests[i].Tag;
                        ABPair answer2 = new ABPair(tag, 100);
                        Scope.SaveAnswer(SectionFilter, answer2);

                        _pXVData.PutReapplyNonFoundationDefaults(_pXVData.GetLoadedSlope, tag);
                        _pXVData.GetLoadedSlope = tag;
                    }
                    else
                    {
                        tag = pQuests[i].Tag;
                        ABPair answer2 = new ABPair(tag, 0);
                        Scope.SaveAnswer(SectionFilter, answer2);
                    }
                }
            }
        }

        private void SaveWalkoutNoSlope()
        {
            if (_pXVData.IsResidential)
            {
                _pXVData.WalkoutNoSlope = _chkWalkOut.Checked;
            }
        }

        #endregion

        #region Page Validation
        /// <summary>
        /// Condo BWI pages are never flagged. Checks read the stored data, not the combo boxes, so
        /// unsaved selections do not count. An empty value or the literal tag below is a missing
        /// choice, and the method returns null when neither check fails.
        /// </summary>
        public PageErrorInfo ValidatePage(int pageID)
        {
            if (_pXVData.IsCondoBWI)
                return null;

            PageErrorInfo pageErrorInfo = null;
            string shape = _pXVData.FoundShape;
            string foundshape = "NS";
            // Every missing field is added to the returned list, but its icon appears only after
            // the results page has been seen or a save has happened.
            if (shape == foundshape || shape.Length == 0)
            {
                pageErrorInfo = AddPageErrorInfo(pageErrorInfo, pageID, _cmbHomeFoundation, Ixrerio.Data.XVRes.XVRS.THE_FOUNDATION_SHAPE_WAS_NOT_SELECTEDDOT);
                if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                    _epShape.SetError(_cmbHomeFoundation, Ixrerio.Data.XVRes.XVRS.THE_FOUNDATION_SHAPE_WAS_NOT_SELECTEDDOT);
            }
            string slope = _pXVData.GetSlope();
            string foundslope = "NS";
            if (slope == foundslope || slope.Length == 0)
            {
                pageErrorInfo = AddPageErrorInfo(pageErrorInfo, pageID, _cmbPropertySlope, Ixrerio.Data.XVRes.XVRS.THE_FOUNDATION_SLOPE_WAS_NOT_SELECTEDDOT);
                if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                    _epSlope.SetError(_cmbPropertySlope, Ixrerio.Data.XVRes.XVRS.THE_FOUNDATION_SLOPE_WAS_NOT_SELECTEDDOT);
            }

            return pageErrorInfo;
        }

        /// <summary>
        /// The first error creates the PageErrorInfo and later errors are appended to it, so the
        /// focus control passed first belongs to the object that is returned.
        /// </summary>
        private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
        {
            if (info == null)
                info = new PageErrorInfo(pageID, focusControl, message);
            else
                info.AddToList(pageID, focusControl, message);

            return info;
        }
        #endregion

        #region Focus

        /// <summary>
        /// Focuses the foundation combo box, the first input in tab order.
        /// </summary>
        public void SetFocus()
        {
            _cmbHomeFoundation.Focus();
        }

        /// <summary>
        /// Copies the single card into a one-element array and searches its direct children for the
        /// name recorded by the GotFocus handlers. If the name matches no child, focus is left
        /// unchanged.
        /// </summary>
        public void SetFocusControl()
        {
            string sFocusName = _pXVWrit.GetFocusControlName();
            Control ctl = null;
            Control[] aSectionCards = new Control[1];
            this.Controls.CopyTo(aSectionCards, 0);
            Control debugCtl = aSectionCards[0];

            int nNumChildren = debugCtl.Controls.Count;
            Control[] aChildren = new Control[nNumChildren];
            debugCtl.Controls.CopyTo(aChildren, 0);
            for (int i = 0; i < nNumChildren; i++)
            {
                ctl = aChildren[i];
                if (ctl.Name == sFocusName)
                {
                    ctl.Focus();
                    return;
                }
            }
        }
        #endregion
    }
}
