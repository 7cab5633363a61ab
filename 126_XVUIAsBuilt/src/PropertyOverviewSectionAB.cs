using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Resources;

using Core.Data;
using Core.Sys;
using Core.UI;
using XV;
using XV.UI.Residential;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;

namespace XV.UI.AsBuilt
{
    /// <summary>
    /// As-built overview for a condo unit: style and coverage type each offer one fixed entry,
    /// usage and additions are hidden, and any additions on the document are removed.
    /// </summary>
    [DesignerCategory("code")]
    public class PropertyOverviewSectionAB : PropertyOverviewSection
    {
        #region members

        /// <summary>Scroll bar correction</summary>
        private const int SCROLL_BAR_ADJUST = 20;

        private XVDataAB        _pXVData;
        private XVWriterAB      _pXVWrit;
        private HomeStyle       _homeStyle;

        #endregion members

        #region public methods

        public PropertyOverviewSectionAB()
        {
            InitializeComponent();

            LanguageReplacer.Replace(this);
        }

        public void Initialize(XVDataAB xvData, XVWriterAB xvWrit)
        {
            base.Initialize(xvData, xvWrit);

            _pXVData = xvData;
            _pXVWrit = xvWrit;

            // Decides the home style once at Initialize; call Initialize again if IsResidential
            // changes.
            _homeStyle = ( _pXVData.IsResidential )? HomeStyle.Residential : HomeStyle.Condo;
        }


        public void LoadData()
        {
            // _onLoad stops the change handlers from marking the page changed while controls are
            // being filled.
            _onLoad = true;
            using (WaitIndicator w = new WaitIndicator())
            {
                Questions pts = _pXVData.GetQuestions((int)XVDataAB.ABQuestionSection.Profile);
                Core.Sys.ABSymbolTree3Doc xptMap = (_pXVData.EstData as Ixrerio.Data.ProjDoc.ProjectDoc).Info.XpertVars;

                ABPairSet describeSets = new ABPairSet ();
                int nSize = pts.Count;
                XVData.CreateSectionFilter(describeSets, _pXVData.GetTagForQuestionSection((int)XVDataAB.ABQuestionSection.Profile));
                int j = 0;
                // Takes the descriptions of the tool-and-die, industrial and residential profiles
                // in question order into the shared _profiles array; j counts only the matches.
                for (int i = 0; i < nSize; i ++)
                {
                    string tag = pts[i].Tag;
                    if (tag == QualityWizardPointSystem.GetProfileTag(1) ||
                        tag == QualityWizardPointSystem.GetProfileTag(3)  ||
                        tag == QualityWizardPointSystem.GetProfileTag(8))
                    {

                        PropertyOverviewSection._profiles[j] = _pXVWrit.Translator.IHEldaVioRealToDisp(pts[i].Desc, _pXVWrit.ProfileCode);
                        j++;
                    }
                }

                SetOQWIcon(0);

                LoadStyle();
                LoadCoverageType();
                LoadYearBuilt();
                LoadProfile();
                LoadSquareFootage();

                _pnlCoverageType.Visible = true;
                _pnlUsage.Visible = false;
                _lnkLblAdditions.Visible = false;

                // Removes every addition from the document on each load, so additions added in the
                // additions dialog do not outlast the reload that follows it.
                SetupForCondo();    // show correct screens

                // Handlers are wired only on the first load so that reloads do not attach them
                // twice.
                if (!_initialized)
                {
                    // wire up events
                    WireUpEvents();
                }

                _pXVData.PutUISectionSeen((int)XVDataAB.AbUiSection.GeneralInfo, true) ;

                if (_pXVWrit.IsReadOnly)
                {
                    SetEnabled(false) ;
                }
                else
                {
                    SetEnabled(true) ;
                }

                this.Height = _pnlStories.Bottom + 8;
            }
            _initialized = true;
            _onLoad = false;
        }

        private void AdjustDropdownWidth(ComboBox cb)
        {
            int maxWidth = 0;
            foreach (object item in cb.Items)
            {
                string t = item.ToString();
                if (t.Length > 0)
                {
                    int width = TextRenderer.MeasureText(t, cb.Font).Width;
                    // Lists longer than MaxDropDownItems show a scroll bar, so room is added for
                    // it.
                    if (cb.Items.Count > cb.MaxDropDownItems)
                    {
                        width += SCROLL_BAR_ADJUST;
                    }
                    // The drop-down only ever widens, and only when text is wider than both the
                    // box and the current drop-down width.
                    if (width > maxWidth && width > cb.Width && width > cb.DropDownWidth)
                    {
                        cb.DropDownWidth = width;
                        maxWidth = width;
                    }
                }
            }
        }

        private void LoadYearBuilt()
        {
            _upDownYearBuilt.MinValue = 1600;
            SetMaxYear();
            int yb = _pXVData.YearBuilt;
            // Zero means no year is stored yet, so the default year is shown instead.
            if (yb == 0)
            {
                yb = _pXVData.InitialDefaultYearBuilt;
            }
            _upDownYearBuilt.Value = yb;
        }

        private void LoadStyle()
        {
            string condoDescription = XVRS.CONDO_UNIT;
            _cmbStyle.Items.Clear();
            _cmbStyle.Items.Add(condoDescription);
            _cmbStyle.SelectedIndex = 0;

            AdjustDropdownWidth(_cmbStyle);
        }

        private  void LoadCoverageType()
        {
            string Description = XVRS.AS_BUILT_UPGRADES_ONLY;
            _cmbCoverageType.Items.Clear();
            _cmbCoverageType.Items.Add(Description);
            _cmbCoverageType.SelectedIndex = 0;

            AdjustDropdownWidth(_cmbCoverageType);
        }

        private void LoadProfile()
        {
            _cmbProfile.Items.Clear();
            int index = 0;
            int dominantProf = 0; //set to 0 because profile area field could be 0 causing the dominantProf to not be set.
            for (int i = 0, nSize = _pXVData.GetQuestions((int)XVDataAB.ABQuestionSection.Profile).Count; i < nSize; i++)
            {
                string tag = _pXVData.GetTagForQuestionSectionAndIndex((int)XVDataAB.ABQuestionSection.Profile, i);
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetStructTypeDesc(tag), _pXVWrit.ProfileCode);
                _cmbProfile.Items.Add(desc);

                int percentageFromXMLFile = _pXVData.GetPercentStructType(tag);

                // The highest nonzero percentage wins, and ">=" gives a tie to the later profile;
                // when every percentage is 0 the first profile is selected.
                if (percentageFromXMLFile >= dominantProf && percentageFromXMLFile != 0)
                {
                    index = i;
                    dominantProf = percentageFromXMLFile;
                }
            }
            if (_cmbProfile.Items.Count > 0)
            {
                _cmbProfile.Text = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetStructTypeDesc(_pXVData.GetTagForQuestionSectionAndIndex((int)XVDataAB.ABQuestionSection.Profile, index)), _pXVWrit.ProfileCode);
            }
            AdjustDropdownWidth(_cmbProfile);
        }

        private void LoadSquareFootage()
        {
            int squareFootage = _pXVData.UserDefinedTotalSF;
            _calcBoxSF.IntVal = squareFootage;
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// //link up form change markers, etc... abstract this back up to parent class when needed
        /// </summary>
        protected override void WireUpEvents()
        {
			_cmbUsage.SelectedIndexChanged += new EventHandler(OnIndexChanged);
            _picBoxOQW.Click              += new EventHandler(OnOQWClick);
            _lnkLblAdditions.Click        += new EventHandler(OnClickAdditions);

            base.WireUpEvents();

            base.AdjustForProfiles(_profiles);
        }

        void OnIndexChanged(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                SetChanged();

                // The alert is shown only for a usage past the first entry on residential data and
                // only until the user asks to hide it; the choice is saved both to the settings
                // and to the estimate state.
                if (_cmbUsage.SelectedIndex > 0 && _pXVData.IsResidential && ! _pXVData.Settings.ResHideMultiplexAlert)
                {
                    // Show a confirmation
#if false // MultiplexAlert (the multiplex usage alert dialog) is in no part.
                    using (MultiplexAlert dlgAlert = new MultiplexAlert())
                    {
                        bool hideAlert = false;
                        hideAlert = dlgAlert.ShowDialog(this, hideAlert);

                        XTSettingsDoc settingsDoc = _pXVData.Settings;

                        if (hideAlert)
                        {
                            settingsDoc.ResHideMultiplexAlert = true;
                            _pXVData.EstData.Xm8State.XTSettings.ResHideMultiplexAlert = true;
                        }
                        else
                        {
                            settingsDoc.ResHideMultiplexAlert = false;
                            _pXVData.EstData.Xm8State.XTSettings.ResHideMultiplexAlert = false;
                        }
                    }
#endif

                    _cmbUsage.Focus();
                }
            }
        }

        private void SetupForCondo()
        {
            // hides non-condo controls
            _pnlUsage.Visible       = false;
            _lnkLblAdditions.Visible= false;
            _pnlCoverageType.Visible = true ;
            
            _condoStyleSelected = true;
            _allowUserDefinedOverallQuality = false;
            ArrangeControls();

            FillQualities();

            // for condo we need to remove all additions
            XVDoc doc = _pXVData.NewXVDoc as XVDoc;
            XVAdditionsDoc additionsDoc = doc.Additions;
            XVAdditionDoc added = new XVAdditionDoc();
            // GetFirst refills the same object each pass, so the loop runs until the additions
            // list is empty.
            while (additionsDoc.GetFirst(out added))
            {
                additionsDoc.Remove(added);
            }
            _upDownPercentHalfStoryFinished.Value = 0;
        }

        void OnClickAdditions(object sender, EventArgs e)
        {
            bool clearPicklists = true;
            SaveData(clearPicklists);

            AdditionsSection section = new AdditionsSection();
            section.Initialize(_pXVData, _pXVWrit);
            section.LoadData();

            DialogResult result;
            using (Additions form = new Additions())
            {
                form.Initialize(section);
                result = form.ShowDialog(this);
            }

            if (result == DialogResult.OK)
            {
				if (!_pXVWrit.IsReadOnly)
				{
					SetChanged();
				}
            }

            // Reloads so the overview shows whatever the additions dialog changed before the
            // checks below run.
            LoadData();

            ValidateYearBuiltAgainstAdditions();    // will set error message
            ValidateSFAgainstAdditions();

            _cmbProfile.Focus();
        }

        void OnOQWClick(object sender, EventArgs e)
        {
            _cmbQuality.Focus();
        }

        public void SaveData(bool clearPicklists)
        {
            using (WaitIndicator w = new WaitIndicator())
            {
                SaveYearBuilt();
                SaveProfile();
                SaveSquareFootage();

                if (_firstTime)
                {
                    _firstTime = false;
                }
            }
        }

        void SaveYearBuilt()
        {
            int yearBuilt = _upDownYearBuilt.Value;
            _pXVData.PutYearBuilt(yearBuilt);

            XWDateTime today = new XWDateTime(true);
            // Age in whole calendar years, e.g. built 1990 and saved in 2015 gives 25.
            int actAge = today.Year - yearBuilt;
            _pXVData.ACVActualAge = actAge;

            // An effective age the user has edited is kept; otherwise it follows the actual age.
            if (!_pXVData.ACVEffectiveAgeEdited)
            {
                _pXVData.ACVEffectiveAge = actAge;
            }
        }

        private void SaveProfile()
        {
            string profile = _cmbProfile.Text;
            for (int i = 0, nSize = _pXVData.GetQuestions((int)XVDataAB.ABQuestionSection.Profile).Count; i < nSize; i++)
            {
                string tag = _pXVData.GetTagForQuestionSectionAndIndex((int)XVDataAB.ABQuestionSection.Profile, i);
                // Compares with the translated description, as LoadProfile fills the box with
                // translated text; the matching profile gets 100 percent and all others get 0.
                if (profile == _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetStructTypeDesc(tag), _pXVWrit.ProfileCode))
                {
                    _pXVData.PutPercentStructType(tag, 100);
                }
                else
                {
                    _pXVData.PutPercentStructType(tag, 0);
                }
            }
        }

        private void SaveSquareFootage()
        {
            int squareFootage = _calcBoxSF.IntVal;
            _pXVData.PutUserDefinedTotalSF(squareFootage);
            // Zero or a negative value marks the area as unknown.
            _pXVData.SFKnown = (squareFootage > 0);
        }

        public PageErrorInfo ValidatePage(int pageID)
        {
            PageErrorInfo errorInfo = null;
            if (_pXVData.YearBuilt < 1600)
            {
                errorInfo = AddPageErrorInfo(errorInfo, pageID, _upDownYearBuilt, XVRS.THE_YEAR_THE_STRUCTURE_WAS_BUILT_IS_INVALIDDOT);
                // Errors are always returned, but the icon is shown only after the results page
                // has been seen or after the first save.
                if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                {
                    _epYearBuilt.SetError(_upDownYearBuilt, XVRS.THE_YEAR_THE_STRUCTURE_WAS_BUILT_IS_INVALIDDOT);
                }
            }
            // Below 400 square feet is an error, and then the additions total is not checked;
            // otherwise the living area must be at least the additions total.
            if (_pXVData.UserDefinedTotalSF < 400 )
            {
                errorInfo = AddPageErrorInfo(errorInfo, pageID, _calcBoxSF, XVRS.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT);
                if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                {
                    _epSF.SetError(_calcBoxSF, XVRS.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT);
                }
            }
            else
            {
                XVDoc doc = _pXVData.NewXVDoc as XVDoc;
                XVAdditionsDoc additionsDoc = doc.Additions;
                if (additionsDoc.TotalSF > _pXVData.UserDefinedTotalSF)
                {
                    errorInfo = AddPageErrorInfo(errorInfo, pageID, _calcBoxSF, XVRS.TOTAL_SQUARE_FOOTAGE_LESS_THAN_ADDITIONS_TOTAL_SQUARE_FOOTAGEDOT);
                if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                    {
                        _epSF.SetError(_calcBoxSF, XVRS.TOTAL_SQUARE_FOOTAGE_LESS_THAN_ADDITIONS_TOTAL_SQUARE_FOOTAGEDOT);
                    }
                }
            }
            return errorInfo;
        }

        private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
        {
            if (info == null)
            {
                PageErrorInfo peInfo = new PageErrorInfo(pageID, focusControl, message);
                info = peInfo;
            }
            else
            {
                info.AddToList(pageID, focusControl, message);
            }
            return info;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyOverviewSectionAB));
            this._crdPropertyOverview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picBoxOQW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._picBoxErrorAdditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epYearBuilt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epSF)).BeginInit();
            this._pnlUsage.SuspendLayout();
            this._pnlCoverageType.SuspendLayout();
            this._pnlQuality.SuspendLayout();
            this._pnlStories.SuspendLayout();
            this._pnlHalfStoryPercent.SuspendLayout();
            this._pnlSquareFeet.SuspendLayout();
            this._pnlSiteAccess.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblYearBuilt
            // 
            this._lblYearBuilt.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this._lblYearBuilt.Size = new System.Drawing.Size(329, 16);
            // 
            // _upDownYearBuilt
            // 
            this._epYearBuilt.SetIconAlignment(this._upDownYearBuilt, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this._upDownYearBuilt.Location = new System.Drawing.Point(340, 2);
            // 
            // _lblPercentSignHalfStory
            // 
            this._lblPercentSignHalfStory.Location = new System.Drawing.Point(385, 4);
            // 
            // _lblPercentHalfStoryFinished
            // 
            this._lblPercentHalfStoryFinished.Size = new System.Drawing.Size(305, 16);
            // 
            // _cmbQuality
            // 
            this._cmbQuality.Location = new System.Drawing.Point(349, 0);
            // 
            // _lblSquareFootageD
            // 
            this._lblSquareFootageD.Size = new System.Drawing.Size(330, 13);
            // 
            // _cmbUsage
            // 
            this._cmbUsage.Location = new System.Drawing.Point(349, 0);
            this._cmbUsage.Size = new System.Drawing.Size(176, 21);
            // 
            // _cmbProfile
            // 
            this._cmbProfile.Location = new System.Drawing.Point(349, 0);
            // 
            // _imageListOQW
            // 
            this._imageListOQW.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageListOQW.ImageStream")));
            this._imageListOQW.Images.SetKeyName(0, "");
            this._imageListOQW.Images.SetKeyName(1, "");
            // 
            // _picBoxOQW
            // 
            this._picBoxOQW.Location = new System.Drawing.Point(485, 0);
            // 
            // _picBoxErrorAdditions
            // 
            this._picBoxErrorAdditions.Location = new System.Drawing.Point(529, 0);
            // 
            // _lnkLblAdditions
            // 
            this._lnkLblAdditions.Location = new System.Drawing.Point(501, 0);
            // 
            // _cmbStyle
            // 
            this._cmbStyle.Location = new System.Drawing.Point(349, 0);
            // 
            // _lblQuality
            // 
            this._lblQuality.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this._lblQuality.Size = new System.Drawing.Size(329, 16);
            // 
            // _lblUsage
            // 
            this._lblUsage.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this._lblUsage.Size = new System.Drawing.Size(329, 16);
            // 
            // _lblStyle
            // 
            this._lblStyle.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this._lblStyle.Size = new System.Drawing.Size(329, 16);
            // 
            // _lblProfile
            // 
            this._lblProfile.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this._lblProfile.Size = new System.Drawing.Size(329, 16);
            // 
            // _lblSquareFootage
            // 
            this._lblSquareFootage.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this._lblSquareFootage.Size = new System.Drawing.Size(329, 16);
            // 
            // _lblSiteAccess
            // 
            this._lblSiteAccess.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            // 
            // _upDownPercentHalfStoryFinished
            // 
            this._upDownPercentHalfStoryFinished.Location = new System.Drawing.Point(337, 0);
            // 
            // _lblExampleYear
            // 
            this._lblExampleYear.Location = new System.Drawing.Point(388, 2);
            // 
            // _pnlUsage
            // 
            this._pnlUsage.Size = new System.Drawing.Size(570, 24);
            // 
            // _lblCoverageType
            // 
            this._lblCoverageType.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            // 
            // _cmbCoverageType
            // 
            this._cmbCoverageType.Location = new System.Drawing.Point(349, 0);
            this._cmbCoverageType.Size = new System.Drawing.Size(176, 21);
            // 
            // _pnlCoverageType
            // 
            this._pnlCoverageType.Size = new System.Drawing.Size(570, 24);
            // 
            // _pnlQuality
            // 
            this._pnlQuality.Size = new System.Drawing.Size(570, 24);
            // 
            // _pnlStories
            // 
            this._pnlStories.Size = new System.Drawing.Size(570, 24);
            // 
            // _pnlHalfStoryPercent
            // 
            this._pnlHalfStoryPercent.Size = new System.Drawing.Size(558, 24);
            // 
            // _pnlSquareFeet
            // 
            this._pnlSquareFeet.Size = new System.Drawing.Size(570, 40);
            // 
            // _calcBoxSF
            // 
            this._epSF.SetIconAlignment(this._calcBoxSF, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this._calcBoxSF.Location = new System.Drawing.Point(340, 2);
            // 
            // PropertyOverviewSectionAB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PropertyOverviewSectionAB";
            this._crdPropertyOverview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._picBoxOQW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._picBoxErrorAdditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epYearBuilt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epSF)).EndInit();
            this._pnlUsage.ResumeLayout(false);
            this._pnlCoverageType.ResumeLayout(false);
            this._pnlQuality.ResumeLayout(false);
            this._pnlStories.ResumeLayout(false);
            this._pnlHalfStoryPercent.ResumeLayout(false);
            this._pnlSquareFeet.ResumeLayout(false);
            this._pnlSiteAccess.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion private methods
    }
}
