using System;
using System.CodeDom.Compiler;
using Core.Sys;
using Core.UI;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Interface.ITables;
using PLBusi = Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.XVRes;
using Ixrerio.Busi;
using Ixrerio.UI.Low;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using XV;

namespace XV.UI.Agricultural
{
    internal class StructureSectionAgr : StructureSection
    {
        private string _ACInputDataBlock;
        private string _EWFInputDataBlock;
        private string _FInputDataBlock;
        private string _FEInputDataBlock;
        private string _FSInputDataBlock;
        private string _HAInputDataBlock;
        private string _PInputDataBlock;
        private string _PUInputDataBlock;
        private string _QInputDataBlock;
        private string _RCInputDataBlock;
        private string _RFSInputDataBlock;
        private string _ROInputDataBlock;
        private string _STFInputDataBlock;
        private string _TCInputDataBlock;
        private XVDataAgr _pXVData;
        private XVWriterAgr _pXVWrit;
        private bool _isSecondaryOccupancy = false;
        private XVSecondaryOccupancyDoc _secondaryOccupancyDoc = null;

        #region Localized Strings

        private string ERROR_MESSAGE_HEIGHT
        {
            get { return XVRS.EAVE_HEIGHT_INVALID; }
        }
 
        #endregion

        public StructureSectionAgr()
            : base()
        {
        }

        #region Public Methods

        public void Initialize(XVDataAgr xvData, XVWriterAgr xvWrit, int uiSectionSeen)
        {
            // Section 9 is this section's index into the agricultural section tags.
            base.Initialize(xvData, xvWrit, uiSectionSeen, false, false, null, 9, xvData.GetQuestionSectionTag(9));

            _pXVData = xvData;
            _pXVWrit = xvWrit;

            // We're not using the G.S. input data blocks
            _ACInputDataBlock = "";
            _EWFInputDataBlock = "";
            _FInputDataBlock = "";
            _FEInputDataBlock = "";
            _FSInputDataBlock = "";
            _HAInputDataBlock = "";
            _PInputDataBlock = "";
            _PUInputDataBlock = "";
            _QInputDataBlock = "";
            _RCInputDataBlock = "";
            _RFSInputDataBlock = "";
            _ROInputDataBlock = "";
            _STFInputDataBlock = "";
            _TCInputDataBlock = "";

            // This instance edits the primary building, so there is no secondary document.
            _isSecondaryOccupancy = false;
            _secondaryOccupancyDoc = null;

            WireUpEvents();

            // Set disabled tags
            List<string> tags = new List<string>();
            string questionTag = "H";
            tags.Add(questionTag);

            questionTag = "MQ";
            tags.Add(questionTag);

            // The H and MQ tags are disabled in the type-of-construction picklist.
            _pklstTypeOfConstruction.DisableTags = tags;
        }

        public void Initialize(XVSecondaryOccupancyDoc secondaryOccupancyDoc, XVDataAgr xvData, XVWriterAgr xvWrit, int uiSectionSeen, bool firstTime)
        {
            base.Initialize(xvData, xvWrit, uiSectionSeen, false, true, secondaryOccupancyDoc, 9, xvData.GetQuestionSectionTag(9));

            _pXVData = xvData;
            _pXVWrit = xvWrit;

            // We're not using the G.S. input data blocks
            _ACInputDataBlock = "";
            _EWFInputDataBlock = "";
            _FInputDataBlock = "";
            _FEInputDataBlock = "";
            _FSInputDataBlock = "";
            _HAInputDataBlock = "";
            _PUInputDataBlock = "";
            _QInputDataBlock = "";
            _RCInputDataBlock = "";
            _RFSInputDataBlock = "";
            _ROInputDataBlock = "";
            _STFInputDataBlock = "";
            _TCInputDataBlock = "";

            _isSecondaryOccupancy = true;
            // The section works on a copy of the secondary document, so edits do not reach the
            // caller's instance until they are saved elsewhere.
            _secondaryOccupancyDoc = new XVSecondaryOccupancyDoc();
            _secondaryOccupancyDoc.CloneReferenceFrom(secondaryOccupancyDoc);
            WireUpEvents();

            // Set disabled tags
            List<string> tags = new List<string>();
            string questionTag = "H";
            tags.Add(questionTag);

            questionTag = "MQ";
            tags.Add(questionTag);

            _pklstTypeOfConstruction.DisableTags = tags;
            // The first-time state controls whether validation icons are shown straight away.
            base.SetFirstTime(firstTime);
        }

        private void WireUpEvents()
        {
            _upDownHeight.GotFocus += new EventHandler(_upDownHeight_GotFocus);
            _upDownHeight.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownHeight_Spinner2ValueChanged);

            _cmbNumberOfWalls.GotFocus += new EventHandler(_cmbNumberOfWalls_GotFocus);
            _cmbNumberOfWalls.SelectedIndexChanged += new EventHandler(_cmbNumberOfWalls_SelectedIndexChanged);

            _upDownStoryHeight.GotFocus += new EventHandler(_upDownStoryHeight_GotFocus);
            _upDownStoryHeight.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownStoryHeight_Spinner2ValueChanged);

            _cmbNumberOfStories.GotFocus += new EventHandler(_cmbNumberOfStories_GotFocus);
            _cmbNumberOfStories.SelectedIndexChanged += new EventHandler(_cmbNumberOfStories_SelectedIndexChanged);

            _chkLoftFinished.GotFocus += new EventHandler(_chkLoftFinished_GotFocus);
            _chkLoftFinished.CheckedChanged += new EventHandler(_chkLoftFinished_CheckedChanged);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Every GotFocus handler records the focused control in the writer by name.
        /// </summary>
        private void _upDownHeight_GotFocus(object sender, EventArgs e)
        {
            SetCurrentFocusControl(sender);
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }
        
        private void _upDownHeight_Spinner2ValueChanged(object sender, EventArgs e)
        {
            HandleHeightValueChanged();
        }

        private void _cmbNumberOfWalls_GotFocus(object sender, EventArgs e)
        {
            SetCurrentFocusControl(sender);
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _cmbNumberOfWalls_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleNumberOfWallsChanged();
        }

        private void _cmbNumberOfStories_GotFocus(object sender, EventArgs e)
        {
            SetCurrentFocusControl(sender);
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _cmbNumberOfStories_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleNumberOfStoriesChanged();
        }
        
        private void _upDownStoryHeight_GotFocus(object sender, EventArgs e)
        {
            SetCurrentFocusControl(sender);
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _upDownStoryHeight_Spinner2ValueChanged(object sender, EventArgs e)
        {
            HandleStoryHeightChanged();
        }

        private void _chkLoftFinished_GotFocus(object sender, EventArgs e)
        {
            SetCurrentFocusControl(sender);
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _chkLoftFinished_CheckedChanged(object sender, EventArgs e)
        {
            HandleLoftFinishedChanged();
        }

        /// <summary>
        /// The struct-var and section edited flags are always cleared. Property slope, foundation
        /// and type of construction are cleared only when asked.
        /// </summary>
        protected override void ClearQuestionSectionsEdited(bool clearFoundation, bool clearTypeOfConstruction, bool clearPropertySlope)
        {
            _pXVData.PutStructVarEdited(5, false);
            _pXVData.PutQuestionSectionEdited(9, false);
            _pXVData.PutStructVarEdited(11, false);
            _pXVData.PutQuestionSectionEdited(14, false);

            if (clearPropertySlope)
                _pXVData.PutQuestionSectionEdited(10, false);
            if (clearFoundation)
                _pXVData.PutQuestionSectionEdited(2, false);
            if (clearTypeOfConstruction)
                _pXVData.PutQuestionSectionEdited(1, false);

            _pXVData.PutQuestionSectionEdited(3, false);
            _pXVData.PutQuestionSectionEdited(6, false);
            _pXVData.PutQuestionSectionEdited(5, false);
            _pXVData.PutQuestionSectionEdited(11, false);
            _pXVData.PutQuestionSectionEdited(4, false);
            _pXVData.PutQuestionSectionEdited(7, false);
            _pXVData.PutQuestionSectionEdited(8, false);
            _pXVData.PutQuestionSectionEdited(12, false);
            _pXVData.PutQuestionSectionEdited(13, false);
       }
        #endregion

        #region Public Override Methods

        protected override void HandleFoundationChanged(PicklistChangedEventArgs e)
        {
            // Changes fired while the section loads or while the type-of-construction picklists
            // reload are not user edits. They must not mark anything as edited or changed.
            if(!GetOnLoad() && !GetReloadingTypeOfConstruction())
            {
                bool editedFoundation = false;
                int questionSectionNum = _pXVData.FSection;

                if (!_isSecondaryOccupancy)
                {
                    if (!GetEditingProfile() && !GetEditingTypeOfConstruction())
                    {
                        _pXVData.PutQuestionSectionEdited(questionSectionNum, true);
                        _pXVData.PutTagEditedForQuestionSection(questionSectionNum, e.Tag, true);
                    }

                    // A foundation change makes the defaults applied to structural options and
                    // common fixtures out of date. Clearing these flags makes them be applied
                    // again.
                    _pXVData.PutStructuralOptionsDefaultsApplied(false);
                    _pXVData.PutCommonFixturesDefaultsApplied(false);
                }
                else
                {
                    if (!GetEditingProfile() && !GetEditingTypeOfConstruction())
                    {
                        // The current flag is saved so it can be restored after SetChanged. It
                        // stays false when this block is skipped.
                        editedFoundation = _pXVData.GetQuestionSectionEdited(questionSectionNum);
                        _pXVData.PutQuestionSectionEdited(questionSectionNum, true);
                        _secondaryOccupancyDoc.FoundationEdited = true;
                    }
                    // A secondary use keeps its own reset flags on its document instead of the
                    // shared defaults-applied flags.
                    _secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
                    _secondaryOccupancyDoc.CommonFixturesDataNeedsReset = true;
                }
                SetChanged();

                if(_isSecondaryOccupancy && !GetEditingTypeOfConstruction())
                {
                    // For a secondary use, the section's edited flag was set to true only so that
                    // SetChanged could see it. It is now put back to the value saved before, so
                    // the shared data is not left marked as edited. When a type-of-construction
                    // edit is in progress, the flag is left as it is.
                    _pXVData.PutQuestionSectionEdited(questionSectionNum, editedFoundation);
                }
                
            }
            // The error icons are shown only once the results page has been seen or this is not
            // the first visit, so a new estimate does not open full of warnings. The foundation
            // mix must total exactly 100. For example, 60 and 30 give 90, which is flagged.
            if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
                if (_pklstFoundation.GetTotalPercent() != 100)
                    _pklstFoundation.ShowErrorIcons = true;
        }
        #endregion

        #region VALUE CHANGED HANDLERS

        private void HandleNumberOfStoriesChanged()
        {
            int questionNumberSection = _pXVData.PSection;

            // Nothing is recorded when the stories section number is not positive.
            if (questionNumberSection > 0)
            {
                _pXVData.PutQuestionSectionEdited(questionNumberSection, true);
                SaveNumberOfStories();

                if (!GetOnLoad())
                {
                    SetChanged();
                }
                // Focus goes back to the combo after saving, so the focus control name stays on
                // this field.
                _cmbNumberOfStories.Focus();
            }
        }

        private void HandleStoryHeightChanged()
        {
            int storyHeight = _upDownStoryHeight.Value;

            // The story height error icon appears only after the first visit or once the results
            // have been seen. It is cleared otherwise, even when the value is below the minimum.
            if (storyHeight < StructureSection.MIN_STORY_HEIGHT && (_pXVWrit.GetResultsPageSeen() || !GetFirstTime()))
            {
                string errorMessage = GetErrorMessageAvgStoryHeight();
                _epStoryHeight.SetError(_upDownStoryHeight, errorMessage);
            }
            else
                _epStoryHeight.SetError(_upDownStoryHeight, "");

            if (!GetOnLoad())
            {
                _pXVData.PutStructVarEdited(_pXVData.StructVarStoryHeight, true);
                SetChanged();
            }

            // The value is saved even while loading, so the data matches the control.
            SaveStoryHeight();

            // Focus goes back to the spinner after the save.
            _upDownStoryHeight.Focus();
        }

        /// <summary>
        /// The height is marked edited before validating, and only when not loading.
        /// </summary>
        private void HandleHeightValueChanged()
        {
            int value = _upDownHeight.Value;
            string errorMessage = ERROR_MESSAGE_HEIGHT;

            if (!GetOnLoad())
            {
                _pXVData.PutStructVarEdited(5, true);
                SetChanged();
            }

            string dimensionedBy;
            if (!_isSecondaryOccupancy)
            {
                dimensionedBy = _pXVData.DimensionedBy;
            }
            else
            {
                dimensionedBy = _secondaryOccupancyDoc.DimensionedBy;
            }

            //error checking only if dimesioned by LW or default constructions
            if ((dimensionedBy == "LW" || IsAgrDimDefault(dimensionedBy))
                && ((value < 6) || (value > 99))
                && (_pXVWrit.GetResultsPageSeen() || !GetFirstTime()))
                _epHeight.SetError(_upDownHeight, errorMessage);
            else
                _epHeight.SetError(_upDownHeight, "");
        }

        /// <summary>
        /// Only the edited flag and the changed state are updated here; the value is saved by
        /// SaveLoftFinished.
        /// </summary>
        private void HandleLoftFinishedChanged()
        {
            if (!GetOnLoad())
            {
                _pXVData.PutStructVarEdited(12, true);
                SetChanged();
            }
        }

        /// <summary>
        /// Changing the wall count makes the options and fixtures defaults out of date, the same
        /// way a foundation change does.
        /// </summary>
        private void HandleNumberOfWallsChanged()
        {
            if (!GetOnLoad())
            {
                if (!_isSecondaryOccupancy)
                {
                    _pXVData.PutStructuralOptionsDefaultsApplied(false);
                    _pXVData.PutCommonFixturesDefaultsApplied(false);
                }
                else
                {
                    _secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
                    _secondaryOccupancyDoc.CommonFixturesDataNeedsReset = true;
                }
                _pXVData.PutStructVarEdited(8, true);
                SetChanged();
            }
        }
#endregion
        #region LOAD METHODS

        protected override void LoadFoundation(bool clearPicklists)
        {
            SetSuspended(true);

            if (clearPicklists) _pklstFoundation.ClearPicklist();

            // The spinner steps up by 5 and down by 1.
            _pklstFoundation.UpDownIncrement = 5;
            _pklstFoundation.UpDownDecrement = 1;

            if (!_isSecondaryOccupancy)
            {
                string foundationTag = _pXVData.GetQuestionSectionTag(2);

                _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref foundationTag);

                XV.Questions foundationQuestions = (XV.Questions)_pXVData.GetQuestions(2, true);
                ABSymbolTree3Doc symbolDoc = _pXVData.EstData.Info.XpertVars;
                int questCount = foundationQuestions.Count;
                ABPairSet symbolSet = new ABPairSet();

                XV.XVData.CreateSectionFilter(symbolSet, _pXVData.GetQuestionSectionTag(2));
                for (int index = 0; index < questCount; ++index)
                {
                    bool selectable = true;

                    double value = 0.0;

                    string tag = foundationQuestions[index].Tag;
                    string description = _pXVWrit.Translator.IHEldaVioRealToDisp(foundationQuestions[index].Desc, _pXVData.ProfileCode);
                    string group = _pXVWrit.Translator.IHEldaVioRealToDisp(foundationQuestions[index].Group, _pXVData.ProfileCode);

                    // The answer is looked up with a default of 0, so a tag with no saved answer
                    // starts at 0 percent.
                    ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(0));
                    symbolDoc.GetAnswer(symbolSet, pair);
                    value = pair.Answer.GetDouble();

                    // The ampersand is doubled so that Windows Forms shows it as a literal
                    // character rather than as a mnemonic underline.
                    description = description.Replace("&", "&&");

                    _pklstFoundation.AddPicklistItem(group, description, tag, value, selectable);
                }
            }
            else
            {
                // A secondary use reads its foundation mix from the percentages saved in its own
                // document rather than from the estimate's answers.
                XVQuestionSectionItemInfoDoc itemInfo = _secondaryOccupancyDoc.FoundationItemsInfo.CreateItemInfoDoc();

                if (_secondaryOccupancyDoc.FoundationItemsInfo.GetFirst(itemInfo))
                {
                    bool selectable = true;
                    do
                    {
                        double value = 0;

                        string tag = itemInfo.Tag;
                        string description = _pXVWrit.Translator.IHEldaVioRealToDisp(itemInfo.Desc, _pXVData.ProfileCode);
                        string group = _pXVWrit.Translator.IHEldaVioRealToDisp(itemInfo.Group, _pXVData.ProfileCode);

                        value = itemInfo.Percent;

                        // Same ampersand escaping as for the primary building.
                        description = description.Replace("&", "&&");

                        _pklstFoundation.AddPicklistItem(group, description, tag, value, selectable);
                    }
                    while (_secondaryOccupancyDoc.FoundationItemsInfo.GetNext(itemInfo, itemInfo));
                }
            }

            _pklstFoundation.SetTotalPercent();

            SetSuspended(false);
            AdjustLayout();
        }

        protected override void LoadHeight()
        {
            if (ShowHeightToEaves)
            {
                int value;
                if (!_isSecondaryOccupancy)
                {
                    value = _pXVData.Height;
                }
                else
                {
                    value = _secondaryOccupancyDoc.Height;
                }
                _upDownHeight.Value = value;
            }
        }

        protected override void LoadLoft(bool clearPicklists)
        {
            if (clearPicklists) _pklstLoft.ClearPicklist();

            int loft;
            if (!_isSecondaryOccupancy)
            {
                loft = _pXVData.Loft;
            }
            else
            {
                loft = _secondaryOccupancyDoc.Loft;
            }

            _pklstLoft.UpDownIncrement = 5;
            _pklstLoft.UpDownDecrement = 1;

            // The loft is a single picklist item keyed "LOFT". SaveLoft reads it back by the same
            // key.
            _pklstLoft.AddPicklistItem(XVRS.SECOND_STORY_LOFT, "LOFT", loft, true);

            _pklstLoft.SetTotalPercent();

            // The loft-finished box is enabled only while the loft item is checked. With no items,
            // its state is left as it is.
            object[] pList = _pklstLoft._picklistItemList.ToArray();
            if (pList.Length > 0)
            {
                PicklistItem item = (PicklistItem)pList[0];

                if (item.CheckBoxChecked)
                    _chkLoftFinished.Enabled = true;
                else
                    _chkLoftFinished.Enabled = false;
            }

            // The box is placed against the right edge of the loft picklist.
            _chkLoftFinished.Left = _pklstLoft.Right;
        }

        protected override void LoadLoftFinished()
        {
            bool finished = false;

            if (!_isSecondaryOccupancy)
            {
                finished = _pXVData.LoftFinished;
            }
            else if (_isSecondaryOccupancy)
            {
                finished = _secondaryOccupancyDoc.LoftFinished;
            }

            _chkLoftFinished.Checked = finished;
        }

        protected override void LoadNumberOfStories()
        {
            string defaultItemSelect = "";

            _cmbNumberOfStories.Items.Clear();

            if (!_isSecondaryOccupancy)
            {
                XV.Questions numberOfStoriesQuestions = (XV.Questions)_pXVData.GetQuestions(14, true);
                ABSymbolTree3Doc symbolDoc = _pXVData.EstData.Info.XpertVars;
                int questCount = numberOfStoriesQuestions.Count;
                ABPairSet symbolSet = new ABPairSet();

                XV.XVData.CreateSectionFilter(symbolSet, _pXVData.GetQuestionSectionTag(14));
                for (int index = 0; index < questCount; ++index)
                {
                    double value = 0.0;
                    string description = numberOfStoriesQuestions[index].Desc;
                    string tag = numberOfStoriesQuestions[index].Tag;
                    ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(0));
                    symbolDoc.GetAnswer(symbolSet, pair);
                    value = pair.Answer.GetDouble();

                    // The last item with a positive saved answer becomes the selection. If none is
                    // positive, the first item is used. If the list is empty, nothing is selected.
                    if (value > 0)
                    {
                        defaultItemSelect = description;
                    }

                    _cmbNumberOfStories.Items.Add(description);
                }
            }
            else
            {
                XVQuestionSectionItemInfoDoc itemInfo = _secondaryOccupancyDoc.PItemsInfo.CreateItemInfoDoc();

                if (_secondaryOccupancyDoc.PItemsInfo.GetFirst(itemInfo))
                {
                    do
                    {
                        double value = itemInfo.Percent;

                        _cmbNumberOfStories.Items.Add(itemInfo.Desc);
                        if (value > 0)
                        {
                            defaultItemSelect = itemInfo.Desc;
                        }
                    }
                    while (_secondaryOccupancyDoc.PItemsInfo.GetNext(itemInfo, itemInfo));
                }
            }

            // SelectedItem is set by description, so descriptions should be unique. If two are
            // equal, the first match is selected.
            if (defaultItemSelect.Length > 0)
                _cmbNumberOfStories.SelectedItem = defaultItemSelect;
            else if (_cmbNumberOfStories.Items.Count > 0)
            {
                _cmbNumberOfStories.SelectedIndex = 0;
            }
        }

        protected override void LoadNumberOfWalls()
        {
            int wallCount;
            string occupancyTag = "";
            if (!_isSecondaryOccupancy)
            {
                wallCount = _pXVData.NumberOfWalls;
                occupancyTag = _pXVData.PurposeOrUse;
            }
            else
            {
                wallCount = _secondaryOccupancyDoc.NumberOfWalls;
                occupancyTag = _secondaryOccupancyDoc.PurposeTag;
            }

            AdjustNumberOfWallsQuestions(occupancyTag, false, _isSecondaryOccupancy);

            // The saved wall count is used directly as a combo index. The wall questions must
            // already be adjusted for the occupancy above, or the index may fall outside the list.
            _cmbNumberOfWalls.SelectedIndex = wallCount;
        }

        protected override void LoadPurposeOrUse()
        {
            string tag;
            int percentOfVal = 0;
            string occupancyDesc;
            string raterDimensionedBy;

            if (_isSecondaryOccupancy)
            {
                tag = _secondaryOccupancyDoc.PurposeTag;
                occupancyDesc = _pXVWrit.GetDisplayPurposeDesc(_secondaryOccupancyDoc.PurposeDesc);
                percentOfVal = _secondaryOccupancyDoc.SF;
                raterDimensionedBy = _secondaryOccupancyDoc.DimensionedBy;
            }
            else
            {
                tag = _pXVData.PurposeOrUse;
                occupancyDesc = _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc);
                percentOfVal = (int)_pXVData.PrimaryOccupancySF;
                raterDimensionedBy = _pXVData.DimensionedBy;
            }

            AddUse(occupancyDesc, percentOfVal, true);

            List<XVSecondaryOccupancyDoc> builtInSecondaries = new List<XVSecondaryOccupancyDoc>();
            // With no secondary document, this lists the built-in uses of the whole estimate.
            // Otherwise it lists the uses nested under that secondary use.
            GetBuiltInSecondaries(_secondaryOccupancyDoc, builtInSecondaries);

            for (int i = 0; i < builtInSecondaries.Count; i++)
            {
                XVSecondaryOccupancyDoc occDoc = builtInSecondaries[i];
                AddUse(_pXVWrit.GetDisplayPurposeDesc(occDoc.PurposeDesc), occDoc.SF, false);
            }

            XV.Questions purposeQuests = (XV.Questions)_pXVData.GetQuestions(0, true);
            ABSymbolTree3Doc symbolDoc = _pXVData.EstData.Info.XpertVars;
            int questCount = purposeQuests.Count;
            ABPairSet symbolSet = new ABPairSet();

            XV.XVData.CreateSectionFilter(symbolSet, _pXVData.GetQuestionSectionTag(0));

            XV.Question pq;
            for (int i = 0; i < questCount; i++)
            {
                pq = purposeQuests[i];
                string varName = pq.Tag;

                // Wall and loft visibility come from the purpose question whose tag matches the
                // current occupancy. If no tag matches, both keep their previous values.
                if (varName == tag)
                {
                    ShowNumberOfWalls = pq.ShowNumberOfWalls;
                    // A loft value of -1 or less means the purpose has no loft.
                    ShowLoft = (pq.Loft > -1) ? true : false;
                    break;
                }
            }

            // The eave height is shown only for LW or agricultural default dimensioning. The story
            // height and story count are shown only for LWP, so the two never appear together.
            if (raterDimensionedBy == "LW" || IsAgrDimDefault(raterDimensionedBy))
            {
                ShowHeightToEaves = true;
            }
            else
            {
                ShowHeightToEaves = false;
            }

            if (raterDimensionedBy == "LWP")
            {
                ShowStoryHeight = true;
                ShowNumberOfStories = true;
            }
            else
            {
                ShowStoryHeight = false;
                ShowNumberOfStories = false;
            }
        }

        protected override void LoadStoryHeight()
        {
            if (!_isSecondaryOccupancy)
            {
                _upDownStoryHeight.Value = _pXVData.StoryHeight;
            }
            else
            {
                _upDownStoryHeight.Value = _secondaryOccupancyDoc.StoryHeight;
            }
        }

        protected override void LoadNumberOfUnits()
        {
            return;
        }

        private void GetBuiltInSecondaries(XVSecondaryOccupancyDoc secondaryOccupancyDoc, List<XVSecondaryOccupancyDoc> builtInSecondaries)
        {
            XVSecondaryOccupanciesDoc supplementOccsDoc;
            if (secondaryOccupancyDoc == null)
            {
                XVDoc xvDoc = _pXVData.NewXVDoc;
                supplementOccsDoc = xvDoc.SecondaryOccupancies;
            }
            else
            {
                supplementOccsDoc = secondaryOccupancyDoc.AdditionalOccupanciesUses;
            }

            XVSecondaryOccupancyDoc doc = new XVSecondaryOccupancyDoc();
            if (supplementOccsDoc.GetFirst(doc))
            {
                do
                {
                    //break when we find the first attached structure
                    if (doc.Attached)
                    {
                        break;
                    }
                    else
                    {
                        // Each use is copied because the same doc instance is refilled by GetNext.
                        builtInSecondaries.Add(new XVSecondaryOccupancyDoc(doc));
                    }
                } while (supplementOccsDoc.GetNext(doc, doc));
            }
        }

        protected override void LoadTypeOfConstruction(bool clearPicklists)
        {
            SetSuspended(true);

            if (clearPicklists) _pklstTypeOfConstruction.ClearPicklist();

            _pklstTypeOfConstruction.UpDownIncrement = 5;
            _pklstTypeOfConstruction.UpDownDecrement = 1;

            List<string> disableTags = new List<string>();
            bool selectable = true;
            string purposeOrUse = "";

            if (!_isSecondaryOccupancy)
            {
                string questionSectionTag = _pXVData.GetQuestionSectionTag(1);

                _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref questionSectionTag);

                XV.Questions supportingWallsQuestions = (XV.Questions)_pXVData.GetQuestions(1, true);
                ABSymbolTree3Doc symbolDoc = _pXVData.EstData.Info.XpertVars;
                int questCount = supportingWallsQuestions.Count;
                ABPairSet symbolSet = new ABPairSet();

                XV.XVData.CreateSectionFilter(symbolSet, _pXVData.GetQuestionSectionTag(1));
                for (int index = 0; index < questCount; ++index)
                {

                    double value = 0.0;

                    // The primary purpose is kept so that AdjustNumberOfWallsQuestions below uses
                    // it. For a secondary use this stays empty.
                    purposeOrUse = _pXVData.PurposeOrUse;

                    string tag = supportingWallsQuestions[index].Tag;
                    string description = _pXVWrit.Translator.IHEldaVioRealToDisp(supportingWallsQuestions[index].Desc, _pXVData.ProfileCode);
                    string group = _pXVWrit.Translator.IHEldaVioRealToDisp(supportingWallsQuestions[index].Group, _pXVData.ProfileCode);

                    // These tags are always disabled in the construction picklist. When the
                    // primary purpose is GHT, every tag is disabled.
                    if (tag == "H" || tag == "MQ" || tag == "MQW" || _pXVData.PurposeOrUse == "GHT")
                        disableTags.Add(tag);

                    ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(0));
                    symbolDoc.GetAnswer(symbolSet, pair);
                    value = pair.Answer.GetDouble();

                    // Same ampersand escaping as for the foundation picklist.
                    description = description.Replace("&", "&&");

                    // Items without a group are added ungrouped.
                    if (group.Length > 0)
                        _pklstTypeOfConstruction.AddPicklistItem(group, description, tag, value, selectable);
                    else
                        _pklstTypeOfConstruction.AddPicklistItem(description, tag, value, selectable);
                }
            }
            else
            {
                XVQuestionSectionItemInfoDoc itemInfo = _secondaryOccupancyDoc.SupportingWallsItemsInfo.CreateItemInfoDoc();

                if (_secondaryOccupancyDoc.SupportingWallsItemsInfo.GetFirst(itemInfo))
                {
                    do
                    {
                        double value = 0;

                        string tag = itemInfo.Tag;
                        string description = _pXVWrit.Translator.IHEldaVioRealToDisp(itemInfo.Desc, _pXVData.ProfileCode);
                        string group = _pXVWrit.Translator.IHEldaVioRealToDisp(itemInfo.Group, _pXVData.ProfileCode);

                        // The same check uses the primary purpose, even while a secondary use is
                        // loading.
                        if (tag == "H" || tag == "MQ" || tag == "MQW" || _pXVData.PurposeOrUse == "GHT")
                            disableTags.Add(tag);

                        value = itemInfo.Percent;

                        // Same ampersand escaping as for the foundation picklist.
                        description = description.Replace("&", "&&");

                        if (group.Length > 0)
                            _pklstTypeOfConstruction.AddPicklistItem(group, description, tag, value, selectable);
                        else
                            _pklstTypeOfConstruction.AddPicklistItem(description, tag, value, selectable);
                    }
                    while (_secondaryOccupancyDoc.SupportingWallsItemsInfo.GetNext(itemInfo, itemInfo));
                }
            }

            // The total is computed before the tags are disabled. AdjustNumberOfWallsQuestions
            // then runs with the purpose collected in the loop.
            _pklstTypeOfConstruction.SetTotalPercent();
            _pklstTypeOfConstruction.DisableTags = disableTags;
            _pklstTypeOfConstruction.DisablePicklistItems();
            AdjustNumberOfWallsQuestions(purposeOrUse, false, _isSecondaryOccupancy);

            SetSuspended(false);
            AdjustLayout();
        }

        protected override void LoadYearBuilt()
        {
            // Years from 1600 to the maximum are allowed. Years before 1850 show a warning.
            _upDownYearBuilt.MinValue = 1600;
            SetMaxYear();

            SetWarningYear(1850);

            XWDateTime currentDate = new XWDateTime(true /*setInEpoch*/);
            _upDownYearBuilt.Value = currentDate.Year;

            int yearBuilt;
            if (!_isSecondaryOccupancy)
            {
                yearBuilt = _pXVData.YearBuilt;
            }
            else
            {
                yearBuilt = _secondaryOccupancyDoc.YearBuilt;
            }

            // The current year is the default. A saved year replaces it only when it is greater
            // than 1600, so 0 or 1600 keeps the current year.
            if (yearBuilt > 1600)
                _upDownYearBuilt.Value = yearBuilt;
        }
        #endregion
 
        protected override bool OkayToPromptThatDataHasChanged(bool checkPurpose,
                                                               bool checkAvgStoryHeight,
                                                               bool checkQuality,
                                                               bool checkFoundation,
                                                               bool checkBasementQuality,
                                                               bool checkTypeOfConstruction,
                                                               bool checkSecondaryOccupancies)
        {
            // Always false, so no prompt about changed data is shown.
            return false; // Currently we aren't prompting for changes unit data
        }


        /// <summary>
        /// The cached blocks are copied into fields, so ResetInputData can restore them later.
        /// </summary>
        protected override void PopulateInputDataBlocks()
        {
            string ACInputDataBlock = "";
            string EWFInputDataBlock = "";
            string FInputDataBlock = "";
            string FEInputDataBlock = "";
            string FSInputDataBlock = "";
            string HAInputDataBlock = "";
            string PInputDataBlock = "";
            string PUInputDataBlock = "";
            string QInputDataBlock = "";
            string RCInputDataBlock = "";
            string RFSInputDataBlock = "";
            string ROInputDataBlock = "";
            string STFInputDataBlock = "";
            string TCInputDataBlock = "";

#if false // XVDataAgr (010) reads no agricultural input blocks (the tree holds no agricultural question sections): the blocks stay empty.
            _pXVData.PopulateCachedInputDataBlocks(ref ACInputDataBlock,
                                                    ref EWFInputDataBlock,
                                                    ref FInputDataBlock,
                                                    ref FEInputDataBlock,
                                                    ref FSInputDataBlock,
                                                    ref HAInputDataBlock,
                                                    ref PInputDataBlock,
                                                    ref PUInputDataBlock,
                                                    ref QInputDataBlock,
                                                    ref RCInputDataBlock,
                                                    ref RFSInputDataBlock,
                                                    ref ROInputDataBlock,
                                                    ref STFInputDataBlock,
                                                    ref TCInputDataBlock);
#endif

            _ACInputDataBlock = ACInputDataBlock;
            _EWFInputDataBlock = EWFInputDataBlock;
            _FInputDataBlock = FInputDataBlock;
            _FEInputDataBlock = FEInputDataBlock;
            _FSInputDataBlock = FSInputDataBlock;
            _HAInputDataBlock = HAInputDataBlock;
            _PInputDataBlock = PInputDataBlock;
            _PUInputDataBlock = PUInputDataBlock;
            _QInputDataBlock = QInputDataBlock;
            _RCInputDataBlock = RCInputDataBlock;
            _RFSInputDataBlock = RFSInputDataBlock;
            _ROInputDataBlock = ROInputDataBlock;
            _STFInputDataBlock = STFInputDataBlock;
            _TCInputDataBlock = TCInputDataBlock;
        }
        #region RELOAD METHODS

        protected override void ReloadTypeOfConstruction()
        {
            // This flag stops HandleFoundationChanged from treating the picklist refills below as
            // user edits. It must be cleared at the end.
            SetReloadingTypeOfConstruction(true);
            //delete the tag values of any adjustment variables no longer used
            XV.Questions OldQuestions = (XV.Questions)_pXVData.GetQuestions(1);

            // The questions are refilled from the item hierarchy only when the section was edited.
            // Otherwise the new list is the same as the old one and nothing is deleted.
            if (_pXVData.GetQuestionSectionEdited(1))
            {
                string key = _pXVData.GetQuestionSectionTag(1);

                _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref key);
            }

            XV.Questions newQuestions = (XV.Questions)_pXVData.GetQuestions(1);

            int OldQuestCount = OldQuestions.Count;
            int newQuestCount = newQuestions.Count;

            // Each old tag is compared against every new tag. Old tags with no match lose their
            // saved answer, so a stale percentage cannot stay in the estimate after the question
            // set changes. This is a nested scan, so it costs the old count times the new count.
            for (int index1 = 0; index1 < OldQuestCount; ++index1)
            {
                string oldQuestTag = OldQuestions[index1].Tag;

                bool isOldQuestion = true;

                for (int index2 = 0; index2 < newQuestCount; ++index2)
                {
                    string newQuestTag = newQuestions[index2].Tag;

                    if (oldQuestTag == newQuestTag)
                    {
                        isOldQuestion = false;
                        break;
                    }
                }

                if (isOldQuestion)
                {
                    ABSymbolTree3Doc symbolDoc = _pXVData.EstData.Info.XpertVars;
                    ABPairSet symbolSet = new ABPairSet();
                    XV.XVData.CreateSectionFilter(symbolSet, _pXVData.GetQuestionSectionTag(1));
                    symbolDoc.DeleteAnswer(symbolSet, new ABQuestion(oldQuestTag));
                }
            }

            SetSuspended(true);

            // The picklists are hidden while they are cleared and refilled, so they do not redraw
            // item by item. Foundation is loaded before type of construction, and both are shown
            // again before layout resumes.
            _pklstTypeOfConstruction.Hide();
            _pklstFoundation.Hide();
            bool clearPicklists = true;
            LoadFoundation(clearPicklists);
            LoadTypeOfConstruction(clearPicklists);
            _pklstFoundation.Show();
            _pklstTypeOfConstruction.Show();

            SetSuspended(false);
            AdjustLayout();
            ResumeLayout();
            SetReloadingTypeOfConstruction(false);
        }
#endregion
        #region SAVE METHODSS

        /// <summary>
        /// Each block is restored under its section number. For example, the P block goes to
        /// section 14 and the F block to section 2.
        /// </summary>
        protected override void ResetInputData()
        {
            _pXVData.ResetInputData(13, _ACInputDataBlock);
            _pXVData.ResetInputData(3, _EWFInputDataBlock);
            _pXVData.ResetInputData(2, _FInputDataBlock);
            _pXVData.ResetInputData(7, _FEInputDataBlock);
            _pXVData.ResetInputData(6, _FSInputDataBlock);
            _pXVData.ResetInputData(12, _HAInputDataBlock);
            _pXVData.ResetInputData(14, _PInputDataBlock);
            _pXVData.ResetInputData(0, _PUInputDataBlock);
            _pXVData.ResetInputData(9, _QInputDataBlock);
            _pXVData.ResetInputData(11, _RFSInputDataBlock);
            _pXVData.ResetInputData(4, _ROInputDataBlock);
            _pXVData.ResetInputData(5, _RCInputDataBlock);
            _pXVData.ResetInputData(8, _STFInputDataBlock);
            _pXVData.ResetInputData(1, _TCInputDataBlock);
        }

        protected override void SaveBasementQuality(bool clear)
        {
            return;
        }

        protected override void SaveFoundation(bool clearPicklists)
        {
            if (!_isSecondaryOccupancy)
            {
                XV.Questions foundationQuestions = (XV.Questions)_pXVData.GetQuestions(2, true);
                ABSymbolTree3Doc symbolDoc = _pXVData.EstData.Info.XpertVars;
                int questCount = foundationQuestions.Count;
                ABPairSet pairSet = new ABPairSet();

                XV.XVData.CreateSectionFilter(pairSet, _pXVData.GetQuestionSectionTag(2));
                for (int index = 0; index < questCount; ++index)
                {
                    string tag = foundationQuestions[index].Tag;
                    // Each question tag's picklist value is written back as its answer, including
                    // 0, so an earlier percentage is overwritten.
                    int value = _pklstFoundation.GetValueByKey(tag);
                    ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(value));

                    symbolDoc.SaveAnswer(pairSet, pair);
                }
            }
            else
            {
                XVQuestionSectionItemInfoDoc itemInfo = _secondaryOccupancyDoc.FoundationItemsInfo.CreateItemInfoDoc();

                if (_secondaryOccupancyDoc.FoundationItemsInfo.GetFirst(itemInfo))
                {
                    do
                    {
                        string tag = itemInfo.Tag;

                        int value = _pklstFoundation.GetValueByKey(tag);

                        // For a secondary use, the percentage is stored on the item info only, not
                        // in XpertVars.
                        itemInfo.Percent = value;

                    }
                    while (_secondaryOccupancyDoc.FoundationItemsInfo.GetNext(itemInfo, itemInfo));
                }
            }


            // Clearing happens after saving, because the values are read from the picklist.
            if (clearPicklists) _pklstFoundation.ClearPicklist();
        }

        protected override void SaveHeight()
        {
            // The height is saved only while the eave height is shown, so a hidden field does not
            // overwrite the stored height.
            if (ShowHeightToEaves)
            {
                int value = _upDownHeight.Value;

                if (!_isSecondaryOccupancy)
                {
                    _pXVData.PutHeight(value);
                }
                else
                {
                    _secondaryOccupancyDoc.Height = value;
                }
            }
        }

        protected override void SaveLoft(bool clearPicklists)
        {
            int value = _pklstLoft.GetValueByKey("LOFT");

            if (!_isSecondaryOccupancy)
            {
                _pXVData.PutLoft(value);
            }
            else
            {
                _secondaryOccupancyDoc.Loft = value;
            }

            if (clearPicklists) _pklstLoft.ClearPicklist();
        }

        protected override void SaveLoftFinished()
        {
            bool finished = _chkLoftFinished.Checked;
            if (!_isSecondaryOccupancy)
            {
                _pXVData.PutLoftFinished(finished);
            }
            else
            {
                _secondaryOccupancyDoc.LoftFinished = finished;
            }
        }


        protected override void SaveNumberOfStories()
        {
            if (!_isSecondaryOccupancy)
            {
                string selectedDescription = _cmbNumberOfStories.Text;
                //save selected value as true and all others as false
                XV.Questions numberOfStoriesQuestions = (XV.Questions)_pXVData.GetQuestions(14, true);
                ABSymbolTree3Doc symbolDoc = _pXVData.EstData.Info.XpertVars;
                ABPairSet pairSet = new ABPairSet();
                int questCount = numberOfStoriesQuestions.Count;
                XV.XVData.CreateSectionFilter(pairSet, _pXVData.GetQuestionSectionTag(14));

                for (int index = 0; index < questCount; ++index)
                {
                    int value = 0;
                    string description = numberOfStoriesQuestions[index].Desc;
                    string tag = numberOfStoriesQuestions[index].Tag;

                    if (description == selectedDescription)
                    {
                        value = 100;
                        _pXVData.PutNumberOfStories(Convert.ToDouble(tag));
                        _pXVData.PutNumberOfStoriesTag(tag);
                    }

                    ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(value));
                    symbolDoc.SaveAnswer(pairSet, pair);

                    // The answers are copied back into the estimate's XpertVars after each save.
                    ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
                    xpertVars.Assign(symbolDoc);
                }
            }
            else
            {
                XVQuestionSectionItemInfoDoc itemInfo = _secondaryOccupancyDoc.PItemsInfo.CreateItemInfoDoc();

                if (_secondaryOccupancyDoc.PItemsInfo.GetFirst(itemInfo))
                {
                    do
                    {
                        int value = 0;

                        string tag = itemInfo.Tag;
                        // In the secondary document the same rule applies: the matching
                        // description gets 100 percent and every other item gets 0.
                        string selectedDescription = _cmbNumberOfStories.Text;

                        string description = itemInfo.Desc;
                        if (description == selectedDescription)
                        {
                            value = 100;
                        }

                        itemInfo.Percent = value;
                    }
                    while (_secondaryOccupancyDoc.PItemsInfo.GetNext(itemInfo, itemInfo));
                }
            }
        }

        protected override void SaveNumberOfWalls()
        {
            // The combo index is stored as the wall count, the same mapping that LoadNumberOfWalls
            // uses.
            int selectedIndex = _cmbNumberOfWalls.SelectedIndex;
            if (!_isSecondaryOccupancy)
            {
                _pXVData.PutNumberOfWalls(selectedIndex);
            }
            else
            {
                _secondaryOccupancyDoc.NumberOfWalls = selectedIndex;
            }
        }
                        
        protected override void SaveStoryHeight()
        {
            int storyHeight = _upDownStoryHeight.Value;

            if (!_isSecondaryOccupancy)
            {
                _pXVData.PutStoryHeight(storyHeight);
            }
            else
            {
                _secondaryOccupancyDoc.StoryHeight = storyHeight;
            }
        }

        /// <summary>
        /// Nothing is saved for this section.
        /// </summary>
        protected override void SaveProfile()
        {
            //Don't save anything for AGR
        }

        protected override void SaveRoofingSquareFootage()
        {
            string dimensionedBy;
            int diameter;
            if (_isSecondaryOccupancy)
            {
                dimensionedBy = _secondaryOccupancyDoc.DimensionedBy;
                diameter = _secondaryOccupancyDoc.Diameter;
            }
            else
            {
                dimensionedBy = _pXVData.DimensionedBy;
                diameter = _pXVData.Diameter;
            }

            // The result is always saved through the primary data object, even for a secondary
            // use, but using that use's dimensioning and diameter.
#if false // XVDataAgr (010) holds no roofing square footage (no agricultural question sections in this tree).
            _pXVData.SaveRoofingSquareFootage(dimensionedBy, diameter);
#endif
        }

        protected override void SaveAvgStoryHeight()
        {
            return;
        }

        protected override void SaveNumberOfUnits()
        {
            return;
        }

        protected override void SaveGlobalQuestions(bool clearNonApplicableAnswers)
        {
            return;
        }

        protected override void SetFoundationItems(bool gotFocus)
        {
            XV.Questions foundationQuestions = (XV.Questions)_pXVData.GetQuestions(2, true);
            ABSymbolTree3Doc symbolDoc = _pXVData.EstData.Info.XpertVars;
            int questCount = foundationQuestions.Count;
            ABPairSet pairSet = new ABPairSet();

            XV.XVData.CreateSectionFilter(pairSet, _pXVData.GetQuestionSectionTag(2));
            for (int index = 0; index < questCount; ++index)
            {
                string tag = foundationQuestions[index].Tag;
                int value = _pklstFoundation.GetValueByKey(tag);
                ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(value));

                symbolDoc.SaveAnswer(pairSet, pair);
            }

            // The same answers are saved in both cases. Only the follow-up step differs with
            // focus.
            if (gotFocus)
                SetFoundationWhenGotFocus(symbolDoc);
            else
                SetFoundationWhenLostFocus(symbolDoc);
        }

        protected override void SetTypeOfConstructionItems(bool gotFocus)
        {
            XV.Questions typeOfConstructionQuestions = (XV.Questions)_pXVData.GetQuestions(1, true);
            ABSymbolTree3Doc symbolDoc = _pXVData.EstData.Info.XpertVars;
            int questCount = typeOfConstructionQuestions.Count;
            ABPairSet pairSet = new ABPairSet();

            XV.XVData.CreateSectionFilter(pairSet, _pXVData.GetQuestionSectionTag(1));
            for (int index = 0; index < questCount; ++index)
            {
                string tag = typeOfConstructionQuestions[index].Tag;
                int value = _pklstTypeOfConstruction.GetValueByKey(tag);
                ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(value));

                symbolDoc.SaveAnswer(pairSet, pair);
            }

            // There is no lost-focus step for type of construction.
            if (gotFocus)
                SetTypeOfConstructionWhenGotFocus(symbolDoc);

        }
        #endregion METHODSS

        #region VALIDATION METHODS

        protected override bool GetHeightStructVarEdited()
        {
            return _pXVData.GetStructVarEdited(5);
        }

        protected override PageErrorInfo ValidateHeight(PageErrorInfo info, int pageID)
        {
            int roofHeight = _pXVData.Height;
            string dimensionedBy = _pXVData.DimensionedBy;
            // The message is prefixed with the primary building's purpose, so the page error list
            // shows which building it belongs to.
            string errorMessage = XVRS.PRIMARY_BUILDING;
            errorMessage += _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc) + ": ";
            errorMessage += ERROR_MESSAGE_HEIGHT;

            // The same 6 to 99 range as in HandleHeightValueChanged. The error is always added to
            // the page list, but the field icon shows only after the first visit or once the
            // results have been seen.
            if ((dimensionedBy == "LW" || IsAgrDimDefault(dimensionedBy))
                && ((roofHeight < 6) || (roofHeight > 99)))
            {
                info = AddPageErrorInfo(info, pageID, _upDownHeight, errorMessage);

                if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
                {
                    _epHeight.SetError(_upDownHeight, errorMessage);
                }
            }
            else
            {
                _epHeight.SetError(_upDownHeight, "");
            }

            return info;
        }

        /// <summary>
        /// Every combo option is valid, so there is nothing to check.
        /// </summary>
        protected override PageErrorInfo ValidateNumberOfWalls(PageErrorInfo info, int pageID)
        {
            //no validation required - user can not select an invalid and as default all options are valid
            return info;
        }

        protected override PageErrorInfo ValidateNumberOfStories(PageErrorInfo info, int pageID)
        {
            //no validation required - user can not select an invalid
            return info;
        }

        protected override PageErrorInfo ValidateStoryHeight(PageErrorInfo info, int pageID)
        {
            int storyHeight;

            if (!_isSecondaryOccupancy)
            {
                storyHeight = _pXVData.StoryHeight;
            }
            else
            {
                storyHeight = _secondaryOccupancyDoc.StoryHeight;
            }

            string errorMessage = GetErrorMessageAvgStoryHeight();

            // Unlike the height check, this check does not depend on the dimensioning method.
            if (storyHeight < StructureSection.MIN_STORY_HEIGHT)
            {
                info = AddPageErrorInfo(info, pageID, _upDownStoryHeight, errorMessage);

                if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
                    _epStoryHeight.SetError(_upDownStoryHeight, errorMessage);
            }
            else
                _epStoryHeight.SetError(_upDownStoryHeight, "");

            return info;
        }
        #endregion VALIDATION METHODS
        protected override void LoadBasementQuality()
        {
            return;
        }
    }
}
