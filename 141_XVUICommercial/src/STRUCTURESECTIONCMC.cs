using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XV;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.EWD;
using Core.Interface.ITables;

using XVRS = Ixrerio.Data.XVRes.XVRS;

namespace XV.UI.Commercial
{
    /// <summary>
    /// Structure wizard page for commercial estimates. One instance serves either the primary
    /// occupancy or a single secondary occupancy, chosen by which Initialize overload is called.
    /// Every load and save method branches on _isSecondaryOccupancy: the primary reads and writes
    /// the model answer tree, and a secondary reads and writes its own XVSecondaryOccupancyDoc.
    /// </summary>
    internal class StructureSectionCmc : StructureSection
    {

#region Member Variables

        // Input Data Blocks cached on entry to the Structure Section.
        private string _CSFInputDataBlock;
        private string _EWFInputDataBlock;
        private string _FInputDataBlock;
        private string _FPInputDataBlock;
        private string _FSInputDataBlock;
        private string _HCInputDataBlock;
        private string _IWSInputDataBlock;
        /// <summary>
        /// Static, so this flag is shared by every instance of this page. It is true when the next
        /// GotFocus on the stories control should capture a fresh starting value.
        /// </summary>
        static bool _profileLostFocus;
        /// <summary>
        /// Value of the stories control when it last gained focus. The lost-focus handler compares
        /// against it to detect a change. A value of 0 means there is nothing to compare.
        /// </summary>
        int _profileValue;

        // The XV Data and Writer object for this module.
        XVDataCmc _pXVData;
        XVWriterCmc _pXVWrit;

        // Input Data Blocks cached on entry to the Structure Section.
        private string _PUInputDataBlock;
        private string _QInputDataBlock;
        private string _RCInputDataBlock;
        private string _RFSInputDataBlock;
        private string _ROInputDataBlock;
        private string _TCInputDataBlock;
        private string _FMInputDataBlock;
        private string _WDInputDataBlock;
        private string _GBLInputDataBlock;
        private string _USInputDataBlock;
        private string _KITInputDataBlock;
        private string _BTHInputDataBlock;
        private string _BELRINEXInputDataBlock;
        private string _CCInputDataBlock;

        /// <summary>
        /// Set only by the secondary Initialize overload. It stays false for the primary occupancy.
        /// </summary>
        private bool _isSecondaryOccupancy;  
        /// <summary>
        /// Set only for a secondary occupancy. It stays null for the primary, and
        /// GetBuiltInSecondaries uses that null to pick the primary's list of secondaries.
        /// </summary>
        private XVSecondaryOccupancyDoc _secondaryOccupancyDoc;

        // Wizard section for secondary occupancies.
        ExteriorShellOnlySection _pExteriorShellOnlySection;
        #endregion // Member Variables

#region Constructors and Destructors

        /// <summary>The constructor of this section.</summary>
        public StructureSectionCmc() : base()
        {
        }

#endregion // Constructors and Destructors

#region Methods

        /// <summary>Performs custom initialization for this module.</summary>
        public void Initialize(XVDataCmc xvData, XVWriterCmc xvWrit,
                               int uiSectionSeen)
        {
            base.Initialize((XVData)xvData, (XVWriter)xvWrit, uiSectionSeen, 
                            true, false, null, 
                            (int)XVDataCmc.CmcQuestSection.Quality, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Quality]);
            // The writer and data are stored after base.Initialize, so the base call cannot rely
            // on these fields.
            _pXVWrit = xvWrit;
            _pXVData = xvData;
            // Start with the flag set so the first focus on the stories control records its value.
            _profileLostFocus = true;

            // Handlers are attached after the fields are set, because every handler uses _pXVData
            // or _pXVWrit.
            WireUpEvents();
        }

        /// <summary>Performs custom initialization in the case of a secondary occupancy.</summary>
        public void Initialize(XVSecondaryOccupancyDoc secondaryOccupancyDoc, XVDataCmc xvData, XVWriterCmc xvWrit,
                               int uiSectionSeen)
        {
            // When isSecondaryOcc is true the sectionTag is needed so that specific sections can be edited (SFDetail).  
            // The sectionTag of Structure for the Commercial Occupancy data and the Profile are the same tag but 
            // are different valid items, with the exception of the SFDetail which can map to either depending on  
            // where it was entered.  The sectionTag is used later in an Edit, only to determine if the section has 
            // been edited.  PutQuestionSectionEdited only sets a bool and nothing else.
            base.Initialize((XVData)xvData, (XVWriter)xvWrit, uiSectionSeen,
                             true, true, secondaryOccupancyDoc,
                             (int)XVDataCmc.CmcQuestSection.Quality, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Quality]);
            _pXVWrit = xvWrit;
            _isSecondaryOccupancy = true;
            _pXVData = xvData;
            _profileLostFocus = true;

            // The page works on its own document object that refers to the caller's secondary.
            // CloneReferenceFrom is used rather than holding the passed-in instance.
            _secondaryOccupancyDoc = new XVSecondaryOccupancyDoc();
            _secondaryOccupancyDoc.CloneReferenceFrom(secondaryOccupancyDoc);

            WireUpEvents();
        }

#region Event Handlers
        private void WireUpEvents()
        {
            _belowGradeUse.BelowGradeUseChanged += new EventHandler(_belowGradeUse_BelowGradeUseChanged);
            _upDownBelowGradeLevels.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownBelowGradeLevels_Spinner2ValueChanged);
            _upDownBelowGradeLevels.Leave += new EventHandler(_upDownBelowGradeLevels_Leave);

            _cbDiaphragmSlurryWalls.CheckedChanged += new EventHandler(_cbDiaphragmSlurryWalls_CheckedChanged);
            _cbDeepPilings.CheckedChanged += new EventHandler(_cbDeepPilings_CheckedChanged);
            _lnkLblEditSFDetail.LinkClicked += new LinkLabelLinkClickedEventHandler(_lnkLblEditSFDetail_LinkClicked);

            _upDownAvgStoryHeight.GotFocus += new EventHandler(_upDownAvgStoryHeight_GotFocus);
            _upDownAvgStoryHeight.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownAvgStoryHeight_Spinner2ValueChanged);
            _upDownStories.GotFocus += new EventHandler(_upDownStories_GotFocus);
            _upDownStories.Spinner2LostFocus += new Spinner2LostFocusEventHandler(_upDownStories_Spinner2LostFocus);            
            _upDownStories.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownStories_Spinner2ValueChanged);

            _chkUnfinished.GotFocus += new EventHandler(_chkUnfinished_GotFocus);
            _chkUnfinished.CheckedChanged += new EventHandler(_chkUnfinished_CheckedChanged);
            _lnkESOSelectTypes.LinkClicked += new LinkLabelLinkClickedEventHandler(_lnkESOSelectTypes_LinkClicked);

            _cmbFoundationShape.GotFocus += new EventHandler(_cmbFoundationShape_GotFocus);
            _cmbFoundationShape.SelectedIndexChanged += new EventHandler(_cmbFoundationShape_SelectedIndexChanged);

        }

        private void _belowGradeUse_BelowGradeUseChanged(object sender, EventArgs e)
        {
            HandleBelowGradeUseChanged();
        }

        private void _upDownBelowGradeLevels_Spinner2ValueChanged(object sender, EventArgs e)
        {
            HandleBelowGradeLevelsChanged();
        }

        private void _upDownBelowGradeLevels_Leave(object sender, EventArgs e)
        {
            HandleBelowGradeLevelsLeave();
        }

        private void _cbDiaphragmSlurryWalls_CheckedChanged(object sender, EventArgs e)
        {
            HandleGlobalQuestionChanged();
        }

        private void _cbDeepPilings_CheckedChanged(object sender, EventArgs e)
        {
            HandleGlobalQuestionChanged();
        }

        void _lnkLblEditSFDetail_LinkClicked(object sender, EventArgs e)
        {
            HandleSFEditLinkClicked();
        }

        private void _upDownAvgStoryHeight_GotFocus(object sender, EventArgs e)
        {
            // Records the focused control so focus can be restored to it by name.
            SetCurrentFocusControl(sender);
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }
        private void _upDownAvgStoryHeight_Spinner2ValueChanged(object sender, EventArgs e)
        {
            HandleAvgStoryHeightValueChanged();
            int avgStoryHeightValue = _upDownAvgStoryHeight.Value;
            // The zero-height error is shown only once the results page has been seen or the page
            // is not on its first visit. This keeps a fresh page free of error icons.
            if (avgStoryHeightValue == 0 && (_pXVWrit.GetResultsPageSeen() || !GetFirstTime()))
            {
                string msg = GetErrorMessageAvgStoryHeight();
                _epAvgStoryHeight.SetError(_upDownAvgStoryHeight, msg);
            }
            else
            {
                // An empty string clears the error provider's icon for this control.
                _epAvgStoryHeight.SetError(_upDownAvgStoryHeight, "");
            }
        }

        private void _upDownStories_GotFocus(object sender, EventArgs e)
        {
            // The value is captured only on the first GotFocus after a lost focus. Repeated
            // GotFocus events while editing do not overwrite the starting value.
            if (_profileLostFocus == true)
            {
                _profileValue = _upDownStories.Value;
                SetCurrentFocusControl(sender);
                _pXVWrit.PutFocusControlName(((Control)sender).Name);
                _upDownStories.SelectAll();
                // Cleared until Spinner2LostFocus sets it again.
                _profileLostFocus = false;
            }
        }
        private void _upDownStories_Spinner2LostFocus(object sender, EventArgs e)
        {
            // Reset first, so the next focus captures a new value whichever branch runs below.
            _profileLostFocus = true;
            // No prompt is shown during load or while the foundation or type-of-construction
            // lost-focus processing is running.
            if (!GetOnLoad() && !GetInFoundationLostFocus() && !GetInTypeOfConstructionLostFocus())
            {
                int profileValue = _upDownStories.Value;
                // The prompt is considered only when there was a previous non-zero value and it
                // differs. For example, going from 3 to 5 qualifies, going from 0 to 5 does not,
                // and going from 4 back to 4 does not.
                if (_profileValue != 0 && _profileValue != profileValue)
                {
                    if (OkayToPromptThatDataHasChanged(false, true, true, true, true, true, false))
                    {
                        String msg = XVRS.DATA_CHANGED_AFFECTING_OTHER_ANSWERS_PROMPT;
                        if (Core.UI.MessageBoxOld.OKCancelQuestion(_pXVWrit,
                                                                msg) == DialogResult.OK)
                        {
                            // On OK, the edited flags are cleared and all secondary occupancies
                            // are removed from the new document.
                            ClearQuestionSectionsEdited(true, true, false);
                            // Clear out data and occupy uses.
                            XVDoc newXVDoc = _pXVData.NewXVDoc;
                            XVSecondaryOccupanciesDoc secondaries = newXVDoc.SecondaryOccupancies;
                            secondaries.RemoveAll();
                        }

                        // Focus returns to the stories control whether the user chose OK or
                        // Cancel.
                        _upDownStories.Focus();
                    }
                }
            }
        }

        private void _upDownStories_Spinner2ValueChanged(object sender, EventArgs e)
        {
            // Zero is the blank state of the control, so it does not trigger the profile
            // recalculation.
            if (_upDownStories.Value != 0)
            {
                HandleStoriesValueChanged();
            }
        }

        private void _chkUnfinished_GotFocus(object sender, EventArgs e)
        {
            SetCurrentFocusControl(sender);
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }
        private void _chkUnfinished_CheckedChanged(object sender, EventArgs e)
        {
            HandleUnfinishedChanged();
        }

        private void HandleUnfinishedChanged()
        {
            // The link to pick exterior-shell types is usable only while Unfinished is checked.
            _lnkESOSelectTypes.Enabled = _chkUnfinished.Checked;
            if (!GetOnLoad())
            {
                _pXVData.PutStructVarEdited((int)XVDataCmc.CmcStructVar.Unfinished, true);

                // Flag the data as changed for the edit process.
                SetChanged();
                // Checking Unfinished opens the shell-only wizard. Unchecking it discards the
                // shell-only data.
                if (_chkUnfinished.Checked)
                {
                    HandleShowESOWizard();
                }
                else
                {
                    ClearAllESOData();
                }
            }
        }

        private void ClearAllESOData()
        {
            // A fresh section is built each time, so it is initialized against the current
            // occupancy (primary or this secondary) before clearing.
            _pExteriorShellOnlySection = new ExteriorShellOnlySection();
            if (_isSecondaryOccupancy)
            {
                _pExteriorShellOnlySection.Initialize(_secondaryOccupancyDoc, _pXVData, _pXVWrit);
            }
            else
            {
                _pExteriorShellOnlySection.Initialize(_pXVData, _pXVWrit);
            }

            _pExteriorShellOnlySection.ClearAllData();
        }

        private void HandleShowESOWizard()
        {
            _pExteriorShellOnlySection = new ExteriorShellOnlySection();
            if (_isSecondaryOccupancy)
            {
                _pExteriorShellOnlySection.Initialize(_secondaryOccupancyDoc, _pXVData, _pXVWrit);
            }
            else
            {
                _pExteriorShellOnlySection.Initialize(_pXVData, _pXVWrit);
            }

            _pExteriorShellOnlySection.LoadData();
            // The dialog is modal. It is disposed right after it closes, and focus returns to the
            // checkbox.
            _pExteriorShellOnlySection.ShowDialog(this);
            _pExteriorShellOnlySection.Dispose();
            _chkUnfinished.Focus();
        }

        private void _cmbFoundationShape_GotFocus(object sender, EventArgs e)
        {
            SetCurrentFocusControl(sender);
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }
        private void _cmbFoundationShape_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleFoundationShapeValueChanged();

            // Set or clear the error highlighting on the Foundation Type control.
            if (_cmbFoundationShape.SelectedIndex < 0 && (_pXVWrit.GetResultsPageSeen() || !GetFirstTime()))
            {
                string msg = GetErrorMessageFoundationShape();
                _epFoundationShape.SetError(_cmbFoundationShape, msg);
            }
            else
            {
                _epFoundationShape.SetError(_cmbFoundationShape, "");
            }
        }

        /// <summary>just use the same wizard</summary>
        private void _lnkESOSelectTypes_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            HandleShowESOWizard();
        }
#endregion // Event Handlers

#region Overriden Methods
        /************************************************************************
         * 
         * Override Methods
         * 
         ************************************************************************/
        protected override void ClearQuestionSectionsEdited(bool clearFoundation,
            bool clearTypeOfConstruction, bool clearPropertySlope)
        {
            // Clear out the ancillary edited flags and the Model question section edited flags.
            _pXVData.PutStructVarEdited((int)XVDataCmc.CmcStructVar.AverageStoryHeight, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.Quality, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.Purpose, false);

            if (clearPropertySlope)
            {
                _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.PropertySlope, false);
            }

            if (clearFoundation)
            {
                _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.Foundation, false);
#if false // CmcStructVar holds no foundation variable: this version records foundation edits by the Foundation question section's flag.
                _pXVData.PutStructVarEdited((int)XVController.xvStructVariable.xbFoundationTag, false);
                _pXVData.PutStructVarEdited((int)XVController.xvStructVariable.xbFoundationArray, false);
#endif
            }

            if (clearTypeOfConstruction)
            {
                _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.TypeOfConstruction, false);
            }

            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.ExteriorWallFinish, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.RoofCovering, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.RoofSystem, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.RoofType, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.FloorSystem, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.InteriorWallSystem, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.FoundationMaterial, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.WindowDensity, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.Global, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.CommonStructureFixtures, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.ComboHeatingAndCoolingSystems, false);
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.FireplaceSystems, false);
        }

        private void HandleBelowGradeUseChanged()
        {
            // Validation is skipped while qualities are being reloaded and when the
            // below-grade-use control is hidden.
            if (!GetReloadingQuality() && ShowBelowGradeUse)
            {
                if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
                {
                    bool showQualityError = false;
                    bool showBGU100Error = false;

                    // Any row with a non-zero use but no chosen quality triggers the quality
                    // error.
                    for (int i = 0; i < _belowGradeUse.Count; i++)
                    {
                        if (_belowGradeUse.GetBelowGradeUse(i) > 0 && _belowGradeUse.GetQualityDesc(i).Length == 0)
                        {
                            showQualityError = true;
                            break;
                        }
                    }

                    // The use percentages must total exactly 100. For example, 60 + 30 = 90
                    // triggers the total error.
                    if (_belowGradeUse.Total != 100)
                    {
                        showBGU100Error = true;
                    }

                    // The quality error takes precedence, so only one message shows at a time.
                    if (showQualityError == true)
                    {
                        _epBasementQuality.SetError(_belowGradeUse, GetErrorMessageBGUQuality());
                    }
                    else if (showBGU100Error == true)
                    {
                        _epBasementQuality.SetError(_belowGradeUse, GetErrorMessageBGU100());
                    }
                    else
                    {
                        _epBasementQuality.SetError(_belowGradeUse, "");
                    }

                    // The edit flag is set and the data marked changed only for user changes,
                    // never during load.
                    if (!GetOnLoad())
                    {
#if false // CmcStructVar holds no foundation variable: this version records foundation edits by the Foundation question section's flag.
                        _pXVData.PutStructVarEdited((int)XVController.xvStructVariable.xbFoundationArray, true);
#endif

                        // Flag the data as changed for the edit process.
                        SetChanged();
                    }
                }
            }
        }
        
        protected override void HandleFoundationChanged(PicklistChangedEventArgs e)
        {
            // Skipped during load and while type of construction is being reloaded. Those paths
            // set picklist values themselves and must not mark the foundation as user-edited.
            if (!GetOnLoad() && !GetReloadingTypeOfConstruction())
            {
                // Flag the foundation section as edited and the given component as edited.
                int foundationSection = _pXVData.FSection;
                bool isSupportingWallsEdited = false;
                if (!_isSecondaryOccupancy)
                {
                    // Edits caused indirectly by the stories or type-of-construction handlers do
                    // not count as user edits of the foundation.
                    if (!GetEditingProfile() && !GetEditingTypeOfConstruction())
                    {
                        _pXVData.PutQuestionSectionEdited(foundationSection, true);
                        _pXVData.PutTagEditedForQuestionSection(foundationSection, e.Tag, true);
                    }
                    // For the primary occupancy, changing the foundation changes these defaults.
                    _pXVData.PutStructuralOptionsDefaultsApplied(false);
                    _pXVData.PutCommonFixturesDefaultsApplied(false);
                }
                else
                {
                    // Flag the section edited if the user has actually modified the foundation data.
                    if (!GetEditingProfile() && !GetEditingTypeOfConstruction())
                    {
                        // The current edited state is remembered before it is forced to true. The
                        // later restore then leaves the table of contents as it was.
                        isSupportingWallsEdited = _pXVData.GetQuestionSectionEdited(foundationSection);
                        _pXVData.PutQuestionSectionEdited(foundationSection, true);
                        // SecondaryOcc Doc must be flagged when the user changes anything.
                        _secondaryOccupancyDoc.FoundationEdited = true;

                    }
                    _secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
                    _secondaryOccupancyDoc.CommonFixturesDataNeedsReset = true;

                    // Only an attached secondary refills its structure inputs immediately.
                    if (_secondaryOccupancyDoc.Attached)
                    {
                        _secondaryOccupancyDoc.StructureDataNeedsReset = true;
                        _pXVData.FillStructureInputsAndDefaultsForSecondaryOcc(false, false, false, !GetOnLoad());
                    }
                }

                // Flag the data as changed for the edit process.
                SetChanged();

                // clear only the foundation section edited so that the ToC does not show that the section has been edited.
                if (_isSecondaryOccupancy &&  !GetEditingTypeOfConstruction())
                {
                    _pXVData.PutQuestionSectionEdited(foundationSection, isSupportingWallsEdited);
                }
            }

            // Set or clear the error highlighting on the Foundation Type control.
            if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
            {
                // Error icons are turned on when the foundation percentages do not total 100. This
                // code never turns them off.
                if (_pklstFoundation.GetTotalPercent() != 100)
                {
                    _pklstFoundation.ShowErrorIcons = true;
                }
            }
            if (!GetOnLoad())
            {
                // Foundation changes can change which global questions apply, so the questions are
                // saved and then reloaded.
                SaveGlobalQuestions(false);
                LoadGlobalQuestions();
            }

        }

        /// <summary>
        /// Handles validating the Below Grade Levels value and filling the other write calc inputs that need it.
        /// </summary>
        private void HandleBelowGradeLevelsLeave()
        {
            int currentVal = _upDownBelowGradeLevels.Value;
            // Leaving the control clamps the value to at least 1. For example, 0 becomes 1 and 3
            // stays 3.
            _upDownBelowGradeLevels.Value = Math.Max(1, currentVal);
        }

        /// <summary>
        /// Primary is handled in the SectionManager.
        /// </summary>
        private void HandleBelowGradeLevelsChanged()
        {
            if (GetOnLoad())
            {
                // Only do this when the user has changed something and not during initialization.
                return;
            }

            // If this change is from a Secondary Below grade use needs to be set and stored.
            if (_isSecondaryOccupancy)
            {
                bool isAttached = _secondaryOccupancyDoc.Attached;
                // Only an attached secondary is refilled here. SaveGlobalQuestions runs before the
                // fill so the fill sees the new level count.
                if (isAttached)
                {
                    _secondaryOccupancyDoc.StructureDataNeedsReset = true;
                    SaveGlobalQuestions(false);
                    // KeepAboveSqFt and SupportingWalls are the only input blocks that relies on Below Grade Levels.
                    _pXVData.FillStructureInputsAndDefaultsForSecondaryOcc(false, false, false, true);                   
                }
            }

            // This runs for every occupancy. For an attached secondary, SaveGlobalQuestions
            // therefore runs twice.
            SaveGlobalQuestions(false);
            LoadGlobalQuestions();
            HandleGlobalQuestionChanged();
        }

        /// <summary>Common processing done for a Global question changed by the user.</summary>
        private void HandleGlobalQuestionChanged() 
        {
            if (GetOnLoad())
            {
                // Only do this when the user has changed something and not during initialization.
                return;
            }

            // Primary is handled in the SectionManager.
            if (!_isSecondaryOccupancy)
            {
                MarkGlobalQuestionEdited();
            } 

            SetChanged();
        }

        private void MarkGlobalQuestionEdited() 
        {
            _pXVData.PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.Global, true);
        }

        /// <summary>Handles when the average story height changes.</summary>
        private void HandleAvgStoryHeightValueChanged()
        {
            if (!GetOnLoad())
            {
                _pXVData.PutStructVarEdited((int)XVDataCmc.CmcStructVar.AverageStoryHeight, true);

                // Flag the data as changed for the edit process.
                SetChanged();
            }
        }

        // Symbol Link Workers
        /// <summary>
        /// Use OnClick as a symbol Link.  Show the square foot breakdown by utilization 
        /// for all of the uses.
        /// </summary>
        private void HandleSFEditLinkClicked()
        {
            // SFDetail is disposed at the end of the using block, including when Cancel is
            // pressed.
            using (SFDetail pDlg = new SFDetail())
            {
                string purposeOrUse;
                XVSqFtDetailsDoc sqFtDetailsDoc;
                if (_isSecondaryOccupancy)
                {
                    purposeOrUse = _secondaryOccupancyDoc.PurposeTag;
                    sqFtDetailsDoc = _secondaryOccupancyDoc.SqFtDetails;
                }
                else
                {
                    purposeOrUse = _pXVData.PurposeOrUse;
                    sqFtDetailsDoc = _pXVData.NewXVDoc.XVSqFtDetails;
                }

                string purposeOrUseDesc;
                Dictionary<string, string> questionSectionMap = _pXVData.GetQuestionSectionTagsAndDescs((int)XVDataCmc.CmcQuestSection.Purpose);
                // A use tag missing from the purpose map yields an empty description in the dialog
                // title.
                if (questionSectionMap.ContainsKey(purposeOrUse))
                {
                    purposeOrUseDesc = questionSectionMap[purposeOrUse];
                }
                else
                {
                    purposeOrUseDesc = "";
                }
                string sqFtDetailsTitle = XVRS.SQUARE_FOOTAGE_DETAIL_0(purposeOrUseDesc);

                Dictionary<string, int> aboveGradeLimitMap = _pXVData.GetAboveGradeLimits();
                // A use with no above-grade limit entry passes 0 as its limit.
                int aboveGradeLimit = aboveGradeLimitMap.ContainsKey(purposeOrUse) ? aboveGradeLimitMap[purposeOrUse] : 0;

                int belowGradeLimit = _pXVData.GetBelowGradeLimit();
                List<string> belowGradeInclusions = _pXVData.GetBelowGradeInclusions();
                List<string> belowGradeExclusions = _pXVData.GetBelowGradeExclusions();

                int minAboveGradeRequired = _pXVData.GetMinAboveGradeRequired();

                pDlg.Initialize(_pXVWrit.IsReadOnly, purposeOrUse, 
                                sqFtDetailsTitle, sqFtDetailsDoc, aboveGradeLimit, 
                                belowGradeLimit, belowGradeInclusions, 
                                belowGradeExclusions, minAboveGradeRequired);
                if (pDlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Nothing is written back unless the dialog reports that the square-footage
                    // details changed.
                    if (sqFtDetailsDoc.SquareFootageDetailsChanged)
                    {
                        if (_isSecondaryOccupancy)
                        {
                            // A secondary gets only its profile updated here. Its foundation and
                            // below-grade levels are taken from the SF detail the next time
                            // LoadFoundation and LoadGlobalQuestions run.
                            _pXVData.PutProfileFromSFDetail(sqFtDetailsDoc, true, _secondaryOccupancyDoc);
                        }
                        else
                        {
                            _pXVData.PutProfileFromSFDetail(sqFtDetailsDoc, false, null);
                            _pXVData.PutFoundationFromSFDetail(sqFtDetailsDoc, false, null);
                            // The global questions are saved before
                            // PutBelowGradeLevelsFromSFDetail, so the SF detail value is written
                            // after, and takes precedence over, the value saved from the control.
                            SaveGlobalQuestions(false);
                            _pXVData.PutBelowGradeLevelsFromSFDetail(sqFtDetailsDoc, false, null);
                        }

                        // Reload the data from the new SFDetail.
                        LoadData();
                        _pXVWrit.SetChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Common processing done for the stories up/down control when its value changes.
        /// </summary>
        private void HandleStoriesValueChanged()
        {
            // The editing-profile flag is raised for the whole method. HandleFoundationChanged
            // sees it and does not count the resulting foundation changes as user edits.
            SetEditingProfile(true);

            // Show an error notification if the user entered a bad value.
            int storiesValue = _upDownStories.Value;
            if (storiesValue == 0 && (_pXVWrit.GetResultsPageSeen() || !GetFirstTime()))
            {
                string msg = GetErrorMessageStories();
                _epStories.SetError(_upDownStories, msg);
            }
            else
            {
                _epStories.SetError(_upDownStories, "");
            }

            if (!GetOnLoad())
            {

                // The profile and type of construction are saved before the defaults are refilled,
                // so the fill reads the new story count.
                SaveProfile();
                SaveTypeOfConstruction(false);

                // Set the structure defaults.
                if (!_isSecondaryOccupancy)
                {
                    // Flag the structure section as edited and the given component to the foundation section.
                    _pXVData.PutStructVarEdited((int)XVDataCmc.CmcStructVar.Profile, true);

                    _pXVData.PutStructuralOptionsDefaultsApplied(false);
                    _pXVData.PutCommonFixturesDefaultsApplied(false);
                    _pXVData.FillStructureDefaultInputData(false, true);
                }
                else
                {
                    // The model profile is temporarily set to this secondary's stories for the
                    // fill, then restored below. This lets the primary profile survive while other
                    // sections are edited.
                    double oldStories = _pXVData.Profile;

                    // Update the ground data value with each value. 
                    _pXVData.PutProfile(_secondaryOccupancyDoc.Stories);
                    bool attached = _secondaryOccupancyDoc.Attached && !GetOnLoad();

                    // This is true when user changes PurposeOrUse, FoundationShape, or Profile but only automatically when attached.
                    _secondaryOccupancyDoc.StructureDataNeedsReset = !_secondaryOccupancyDoc.SupportingWallsEdited || !_secondaryOccupancyDoc.FoundationEdited || attached;

                    // Special cases for Profile when user changes PurposeOrUse.
                    _secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
                    _secondaryOccupancyDoc.CommonFixturesDataNeedsReset = true;

                    // Do the actual fill.
                    _pXVData.FillStructureInputsAndDefaultsForSecondaryOcc(!_secondaryOccupancyDoc.SupportingWallsEdited, 
                                                                            !_secondaryOccupancyDoc.FoundationEdited,
                                                                            !_secondaryOccupancyDoc.ESOEdited,
                                                                            attached);
                    _pXVData.PutProfile(oldStories);     //   Reset profile to original in order to edit all sections.
                }
                // Flag the data as changed for the edit process.
                SetChanged();
                // This is called after SetChanged so the type-of-construction picklist picks up
                // any items that the new story count adds or removes.
                SetTypeOfConstructionDefaults();
            }

            // The editing-profile flag is cleared before the global questions run. Foundation
            // changes made while loading them are then treated normally.
            SetEditingProfile(false);

            if (!GetOnLoad())
            {
                SaveGlobalQuestions(false);
                LoadGlobalQuestions();
            }
        }

        /// <summary>Initializes the below grade use control.</summary>
        protected override void LoadBasementQuality()
        {
            // Loading suppresses the change handler while rows are added. It is turned off at the
            // end of the method.
            _belowGradeUse.Clear();
            _belowGradeUse.Loading = true;

            // Row 0 is always the occupancy this page is editing. Built-in secondaries follow it,
            // and SaveBasementQuality depends on that order.
            if (!_isSecondaryOccupancy)
            {
                 int selectedIndex = -1;
                 List<string> qualityDescs = new List<string>();
                 List<string> qualityTags = new List<string>();
                 string questionSectionTag = _pXVData.GetQuestionSectionTag((int)XVDataCmc.CmcQuestSection.Quality);   // Quality
                 _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref questionSectionTag);
                 Questions questions = _pXVData.GetQualities(true, true);
                 int qualityCount = questions.Count;
                 string profBGU_Quality = _pXVData.BasementQuality;
                 //  Build the array of qualities.
                 for (int i = 0; i < qualityCount; i++)
                 {   // Quality
                     string qualityTag = questions[i].Tag;
                     string qualityDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);
                     // The preselected quality is found by tag for the primary occupancy. A
                     // selectedIndex of -1 means no quality is selected.
                     if (qualityTag == profBGU_Quality)
                     {
                         selectedIndex = i;
                     }
                     qualityDescs.Add(qualityDesc);
                     qualityTags.Add(qualityTag);
                 }
                 // Translate the use description.
                 string purposeOrUseDesc = _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc);
                 _belowGradeUse.AddItem(purposeOrUseDesc, _pXVData.PurposeOrUse, _pXVData.BelowGradeUse, qualityTags, qualityDescs, selectedIndex);
            }

            if (_isSecondaryOccupancy)
            {
                LoadSecondaryBelowGradeUse(_secondaryOccupancyDoc);
                
            }

            // Now that the secondary occ data is loaded load the BGU for its built ins.
            List<XVSecondaryOccupancyDoc> builtIns = new List<XVSecondaryOccupancyDoc>();
            // A null doc for the primary makes GetBuiltInSecondaries read the primary's secondary
            // list.
            GetBuiltInSecondaries(_secondaryOccupancyDoc, builtIns);   
            for(int secOccCtr = 0; secOccCtr < builtIns.Count; ++secOccCtr)
            {
                XVSecondaryOccupancyDoc secondaryDoc = builtIns[secOccCtr];
                LoadSecondaryBelowGradeUse(secondaryDoc);
            }
            _belowGradeUse.Loading = false;
        }

        private void LoadSecondaryBelowGradeUse(XVSecondaryOccupancyDoc secondaryOccupancyDoc)
        {
            int selectedIndex = -1;
            List<string> qualityDescs = new List<string>();
            List<string> qualityTags = new List<string>();

            // This is the only way to get below grade use qualities. 
            IHBlockArray blocks = new IHBlockArray();
            List<String> keys = new List<string>();
            keys.Add("INPUT");
            keys.Add("STRUCTURE");
            keys.Add("Q");

            // GetConditionalDataBlocks answers for the model's current purpose. The purpose is
            // switched to the secondary's tag here and restored at the end.
            string originalPurpose = _pXVData.PurposeOrUse;
            _pXVData.PutPurposeOrUse(secondaryOccupancyDoc.PurposeTag);
            _pXVData.GetConditionalDataBlocks(keys, blocks);

            int numBlocks = blocks.Count;
            // With no quality block, the row is added with empty quality lists and no selection.
            if (numBlocks > 0)
            {
                string quality_ans = blocks[0].Data;
                Questions questions = new Questions();
                _pXVData.FillQuestionArrayFromIH(questions, quality_ans);

                int qualityCount = questions.Count;
                qualityDescs.Clear();
                qualityTags.Clear();
                selectedIndex = -1;
                for (int qualityCtr = 0; qualityCtr < qualityCount; ++qualityCtr)
                {   // Quality
                    string qualityDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[qualityCtr].Desc, _pXVData.ProfileCode);
                    string qualityTag = questions[qualityCtr].Tag;
                    // Secondaries keep the quality description, so the match is made on the
                    // translated description rather than the tag.
                    if (secondaryOccupancyDoc.BasementQualityDesc.Equals(qualityDesc))
                    {
                        selectedIndex = qualityCtr;
                    }
                    qualityDescs.Add(qualityDesc);
                    qualityTags.Add(qualityTag);
                }
            }

            string purposeDesc = _pXVWrit.GetDisplayPurposeDesc(secondaryOccupancyDoc.PurposeDesc);
            _belowGradeUse.AddItem(purposeDesc, secondaryOccupancyDoc.PurposeTag, secondaryOccupancyDoc.BelowGradeUse, qualityTags, qualityDescs, selectedIndex);

            // Reset the purpose tag.
            _pXVData.PutPurposeOrUse(originalPurpose);
        }

        /// <summary>Initializes the global questions.</summary>
        protected override void LoadGlobalQuestions()
        {
            // All three global questions are hidden first. Each LoadGlobalQuestion call shows only
            // the ones the current use defines.
            ShowBelowGradeLevels = false;
            ShowDiaphragmSlurryWalls = false;
            ShowDeepPilings = false;

            if (!_isSecondaryOccupancy)
            {
                int bgLevelsValue;
                // During load, the below-grade levels in the model are left untouched.
                if (!GetOnLoad())
                {
                    // GetBelowGradeLevels saves the foundation (and, for the primary, stories)
                    // before reading. It returns 0 when the use has no BGL question.
                    bgLevelsValue = GetBelowGradeLevels();        // Do not reset
                    _pXVData.PutBelowGradeLevels(bgLevelsValue);
                }

                // Fill the questions for the question section from the Item Hierarchy.
                string questionSectionTag = _pXVData.GetQuestionSectionTag((int)XVDataCmc.CmcQuestSection.Global);
                _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref questionSectionTag);

                // Now get the questions.
                Questions questions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.Global, true);

                // Get the information from the model.
                ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;
                ABPairSet questionFilter = new ABPairSet();
                XVData.CreateSectionFilter(questionFilter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Global]);         

                int questionCount = questions.Count;
                for (int i = 0; i < questionCount; i++)
                {
                    Question question = questions[i];
                    string tag = question.Tag;
                    string desc = question.Desc;
                    int limit = question.Limit;

                    // The default answer is 0, so a question with no stored answer loads as 0 or
                    // unchecked.
                    ABPair pair = new ABPair(tag, 0);
                    root.GetAnswer(questionFilter, pair);
                    int value = (int)pair.Answer.GetInt();
                    LoadGlobalQuestion(tag, desc, value, limit);
                }
            }
            else
            {
                // hard code especially for Global Questions on entry only if secondary and not dependent on Above Grade.
                // It's not dependent on above grade because you can change the above grade and it could use ApplyButtons.
                if (_secondaryOccupancyDoc.SqFtDetails.SquareFootageDetailsChanged)
                {
                    SaveGlobalQuestions(false);      // hard code this into the model for the primary.  Save to XVDoc
                    _pXVData.PutBelowGradeLevelsFromSFDetail(_secondaryOccupancyDoc.SqFtDetails, true, _secondaryOccupancyDoc);
                }
                XVQuestionSectionItemInfoDoc globalQuestion = _secondaryOccupancyDoc.GBLItemsInfo.CreateItemInfoDoc();
                if (_secondaryOccupancyDoc.GBLItemsInfo.GetFirst(globalQuestion))
                {
                    do
                    {
                        string tag = globalQuestion.Tag;
                        string desc = globalQuestion.Desc;
                        int value = GetSecOccGlobalQuestionValue(tag, globalQuestion);
                        int limit = _pXVData.GetLimitForQuestion((int)XVDataCmc.CmcQuestSection.Global, tag);
                        LoadGlobalQuestion(tag, desc, value, limit); 
                    }
                    while (_secondaryOccupancyDoc.GBLItemsInfo.GetNext(globalQuestion, globalQuestion));
                }
            }

            // Layout is skipped during load. The caller is then expected to lay out the page once.
            if (!GetOnLoad())
            {
                AdjustLayout();
            }
        }

        /// <summary>
        /// Gets the value to load for the specific secondary occupancy global question.
        /// </summary>
        /// <param name="tag">the global question tag</param>
        /// <param name="gblQuestion">the question</param>
        /// <returns>The value to load for the GBL question.</returns>
        private int GetSecOccGlobalQuestionValue(string tag, XVQuestionSectionItemInfoDoc gblQuestion) 
        {
            int valueToLoad = 0;
            bool onLoad = GetOnLoad();
            switch(tag) 
            {
                case "BGL":
                    // On load the stored value is used. Afterwards the live control value is used,
                    // so a reload keeps what the user entered.
                    valueToLoad = onLoad ? (int)gblQuestion.Percent : _upDownBelowGradeLevels.Value;
                    break;
                case "DSW":
                    valueToLoad = onLoad ? (int)gblQuestion.Percent : (_cbDiaphragmSlurryWalls.Checked ? 1 : 0);
                    break;
                case "DP":
                    valueToLoad = onLoad ? (int)gblQuestion.Percent : (_cbDeepPilings.Checked ? 1 : 0);
                    break;
                default:
                    break;
            }
            return valueToLoad;
        }

        /// <summary>
        /// Loads one of the global question checkboxes.
        /// </summary>
        /// <param name="tag">the tag to check to confirm the correct question will be loaded</param>
        /// <param name="desc">the description to show beside the checkbox</param>
        /// <param name="valueToLoad">the value (0 or 1) to load as checked in the case 1.</param>
        private void LoadGlobalQuestion(string tag, string desc, int valueToLoad, int limit)
        {
            // Tags other than BGL, DSW and DP are ignored and stay hidden.
            switch(tag) {
                case "BGL":
                    LoadBelowGradeLevels(valueToLoad, desc, limit);
                    break;
                case "DSW":
                    LoadDiaphragmSlurryWalls(valueToLoad, desc);
                    break;
                case "DP":
                    LoadDeepPilings(valueToLoad, desc);
                    break;
                default:
                    break;
            }
        }

        private void LoadBelowGradeLevels(int valueToLoad, string desc, int limit)
        {
            ShowBelowGradeLevels = true;
            string displayDescWithColon = string.Format("{0}{1}", _pXVWrit.Translator.IHEldaVioRealToDisp(desc, _pXVData.ProfileCode), ":");
            _lblBelowGradeLevels.Text = displayDescWithColon;
            _lblBelowGradeLevels.LabelText = displayDescWithColon;
            _upDownBelowGradeLevels.Value = valueToLoad;
            // The maximum comes from the question's limit for this use.
            _upDownBelowGradeLevels.MaxValue = limit;
        }

        private void LoadDiaphragmSlurryWalls(int valueToLoad, string desc)
        {
            ShowDiaphragmSlurryWalls = true;
            string displayDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(desc, _pXVData.ProfileCode);
            _cbDiaphragmSlurryWalls.Text = displayDesc;
            // Any positive stored value checks the box. For example, 1 is checked and 0 is
            // unchecked.
            _cbDiaphragmSlurryWalls.Checked = valueToLoad > 0 ? true : false;
        }

        private void LoadDeepPilings(int valueToLoad, string desc)
        {
            ShowDeepPilings = true;
            string displayDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(desc, _pXVData.ProfileCode);
            _cbDeepPilings.Text = displayDesc;
            _cbDeepPilings.Checked = valueToLoad > 0 ? true : false;
        }

        /// <summary>Initializes the foundation.</summary>
        protected override void LoadFoundation(bool clearPicklists)
        {
            // Suspended while rows are added. It is released before AdjustLayout.
            SetSuspended(true);

            if (clearPicklists)
            {
                _pklstFoundation.ClearPicklist();
            }

            // Establish the percent up/down steps.
            _pklstFoundation.UpDownIncrement = 5;
            _pklstFoundation.UpDownDecrement = 1;

            if (!_isSecondaryOccupancy)
            {
                // Fill the questions for the question section from the Item Hierarchy.
                string questionSectionTag = _pXVData.GetQuestionSectionTag((int)XVDataCmc.CmcQuestSection.Foundation);
                _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref questionSectionTag);

                // Now get the questions.
                Questions questions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.Foundation, true);

                // Get the information from the model.
                ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;
                int questionCount = questions.Count;
                ABPairSet questionFilter = new ABPairSet();
                XVData.CreateSectionFilter(questionFilter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Foundation]);

                for (int i = 0; i < questionCount; i++)
                {
                    bool enabled = true;
                    double value = 0.0;
                    string tag = questions[i].Tag;
                    string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);
                    string group = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Group, _pXVData.ProfileCode);

                    ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(0));
                    root.GetAnswer(questionFilter, pair);
                    value = pair.Answer.GetDouble();

                    // Avoid question marks at the end of an item description in a combo box.  Go create question
                    // marks at the end of the description is a problem in the ComboItemHashTable.
                    string itemToLoad = desc;
                    // In Windows Forms text, '&' marks a mnemonic. Doubling it displays a literal
                    // ampersand.
                    itemToLoad = itemToLoad.Replace("&", "&&");
                    _pklstFoundation.AddPicklistItem(group, itemToLoad, tag, value, enabled);
                }
            }
            else
            {
                // hard code especially for Foundation Questions on entry only. 
                // It's not dependent on above grade because you can change the above grade and it could use ApplyButtons.
                if (_secondaryOccupancyDoc.SqFtDetails.SquareFootageDetailsChanged)
                {
                    _pXVData.PutFoundationFromSFDetail(_secondaryOccupancyDoc.SqFtDetails, true, _secondaryOccupancyDoc);
                }

                XVQuestionSectionItemInfoDoc foundationQuestion = _secondaryOccupancyDoc.FoundationItemsInfo.CreateItemInfoDoc();
                if (_secondaryOccupancyDoc.FoundationItemsInfo.GetFirst(foundationQuestion))
                {
                    do
                    {
                        bool enabled = true;
                        double value = 0.0;
                        string tag = foundationQuestion.Tag;
                        string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(foundationQuestion.Desc, _pXVData.ProfileCode);
                        string group = _pXVWrit.Translator.IHEldaVioRealToDisp(foundationQuestion.Group, _pXVData.ProfileCode);

                        value = foundationQuestion.Percent;

                        // Avoid question marks at the end of an item description in a combo box.  Go create question
                        // marks at the end of the description is a problem in the ComboItemHashTable.
                        string itemToLoad = desc;
                        itemToLoad = itemToLoad.Replace("&", "&&");
                        _pklstFoundation.AddPicklistItem(group, itemToLoad, tag, value, enabled);
                    }
                    while (_secondaryOccupancyDoc.FoundationItemsInfo.GetNext(foundationQuestion, foundationQuestion));
                }
            }

            // SetTotalPercent runs after all rows are added so the total covers every item.
            _pklstFoundation.SetTotalPercent();

            SetSuspended(false);
            AdjustLayout();

        }

        /// <summary>Initializes the purpose or use.</summary>
        protected override void LoadPurposeOrUse()
        {
            string purposeOrUse;
            int commercialOccupancySF;
            string purposeOrUseDesc;
            if (_isSecondaryOccupancy)
            {
                purposeOrUse = _secondaryOccupancyDoc.PurposeTag;
                purposeOrUseDesc = _pXVWrit.GetDisplayPurposeDesc(_secondaryOccupancyDoc.PurposeDesc);
                commercialOccupancySF = _secondaryOccupancyDoc.SF;
            }
            else
            {
                purposeOrUse = _pXVData.PurposeOrUse;
                purposeOrUseDesc = _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc);
                // The primary square footage is truncated to int.
                commercialOccupancySF = (int)_pXVData.PrimaryOccupancySF;
            }
                // Translate the use description.
            AddUse(purposeOrUseDesc, commercialOccupancySF, true);

            // If there are any built in secondaries they need to be added to the Occupancies/Uses Picklist.
            List<XVSecondaryOccupancyDoc> builtIns = new List<XVSecondaryOccupancyDoc>();
            GetBuiltInSecondaries(_secondaryOccupancyDoc, builtIns);
            int builtInCount = builtIns.Count;
            for (int i = 0; i < builtInCount; ++i)
            {
                XVSecondaryOccupancyDoc secondaryDoc = builtIns[i];
                AddUse(_pXVWrit.GetDisplayPurposeDesc(secondaryDoc.PurposeDesc), secondaryDoc.SF, false);
            }
            Questions qualities = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.Purpose, true);
            int qualityCount = qualities.Count;

            ABPairSet purposeFilter = new ABPairSet();
            XVData.CreateSectionFilter(purposeFilter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Purpose]);
  
            for (int i = 0; i < qualityCount; i++)
            {
                Question question = qualities[i];
                string tag = question.Tag;

                // Only the selected use supplies the story limit and the Unfinished visibility. If
                // no tag matches, neither is changed.
                if (tag == purposeOrUse)
                {            
                    ApplyProfileLimit(question.Limit);       // Limit of the selected use.
                    ShowUnfinished = question.ShowUnfinished;  // Unfinished of the selected use.
                    break;
                }
            }
        }

        private void GetBuiltInSecondaries(XVSecondaryOccupancyDoc secondaryOccupancyDoc, List<XVSecondaryOccupancyDoc> builtInSecondaries)
        {
             XVSecondaryOccupanciesDoc occDocs;
            // The primary occupancy wouldn't pass back any secondary occs (built-ins in this case).  Primaries have the actual secondaries.
            if (secondaryOccupancyDoc == null)
            {
                XVDoc currXVDoc = _pXVData.NewXVDoc;
                occDocs = currXVDoc.SecondaryOccupancies;
            }
            else
            {
                occDocs = secondaryOccupancyDoc.AdditionalOccupanciesUses;
            }
            XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc();

            if (occDocs.GetFirst(secOccDoc))
            {
                do
                {
                    // Iteration stops at the first attached secondary. Only the items before it
                    // count as built-ins.
                    if (secOccDoc.Attached)
                    {
                        // Primary Occupancies have 1 to many secondaries, but no builds in.   Attacheds have many built ins.
                        // So the primary will generally exactly match the Secondary for the built ins...  which isn't what we want during the
                        // Add Action on the main picklist.
                        break;
                    }
                    // A copy is added because secOccDoc is reused by GetNext on each step.
                    builtInSecondaries.Add(new XVSecondaryOccupancyDoc(secOccDoc));
                }
                while (occDocs.GetNext(secOccDoc, secOccDoc));
            }
        }

        /// <summary>
        /// Sets the default values for those type of construction picklist items
        /// that appear when there are more than the specified stories.
        /// Only do this if the picklist changes (number of items has changed).
        /// </summary>
        private void SetTypeOfConstructionDefaults()
        {
            // Primary defaults are applied only while the type-of-construction section has not
            // been user-edited. Secondary defaults are applied only while supporting walls have
            // not been edited.
            if (!_isSecondaryOccupancy && !_pXVData.GetQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.TypeOfConstruction))
            {

                // Fill the questions for the question section from the Item Hierarchy.
                string questionSectionTag = _pXVData.GetQuestionSectionTag((int)XVDataCmc.CmcQuestSection.TypeOfConstruction);
                _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref questionSectionTag);
                // Now get the questions.
                Questions questions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.TypeOfConstruction, true);

                int selectedItemCount = 0;

                // Get the information from the model.
                ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;
                int questionCount = questions.Count;
                ABPairSet questionFilter = new ABPairSet();
                XVData.CreateSectionFilter(questionFilter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.TypeOfConstruction]);

                // This is sorted by group separated by the null item.
                List<List<PicklistItemInfo>> itemGroups = new List<List<PicklistItemInfo>>();
                List<string> groupNames = new List<string>();
                // It's possible to have null items in the hierarchy.  We don't want null items in the picklist.
                for (int i = 0; i < questionCount; i++)
                {
                    PicklistItemInfo itemInfo = new PicklistItemInfo();
                    itemInfo.tag = questions[i].Tag;
                    itemInfo.group = questions[i].Group;
                    ABPair pair = new ABPair(new ABQuestion(itemInfo.tag), new ABAnswer(0));
                    root.GetAnswer(questionFilter, pair);
                    itemInfo.value = (int)pair.Answer.GetDouble();
                    // An empty group name always starts a new group. A named group is grouped with
                    // earlier items of the same name.
                    if (itemInfo.group.Length == 0 || !groupNames.Contains(itemInfo.group))
                    {
                        // Sub group is an empty string.
                        groupNames.Add(itemInfo.group);
                        itemGroups.Add(new List<PicklistItemInfo>());
                    }
                    // LastIndexOf targets the most recent entry, which for an empty name is the
                    // group just created.
                    itemGroups[groupNames.LastIndexOf(itemInfo.group)].Add(itemInfo);
                    if (itemInfo.value > 0)
                    {
                        selectedItemCount += 1;
                    }
                }
                // The picklist is expected to hold one row per group plus one per selected item,
                // minus one. For example, 3 groups with 2 selected items give 4 rows. Any other
                // count means the shape changed, so the picklist is rebuilt instead of updated in
                // place.
                if (itemGroups.Count + selectedItemCount - 1 != _pklstTypeOfConstruction._picklistItemList.Count)
                {
                    LoadTypeOfConstruction(true);
                    return;
                }

                for (int groupCtr = 0; groupCtr < itemGroups.Count; groupCtr++)
                {
                    for (int itemCtr = 0; itemCtr < itemGroups[groupCtr].Count; itemCtr++)
                    {
                        _pklstTypeOfConstruction.SetPicklistItemValueByKey(itemGroups[groupCtr][itemCtr].tag, itemGroups[groupCtr][itemCtr].value);
                        // Within a group, values are set up to and including the first selected
                        // item. The items after it keep their current picklist values.
                        if (itemGroups[groupCtr][itemCtr].value > 0)
                        {
                            // There should be only one per group chosen.
                            break;
                        }
                    }
                }
            }
            else if (_isSecondaryOccupancy && !_secondaryOccupancyDoc.SupportingWallsEdited)
            {

                
                XVQuestionSectionItemInfoDoc supportingWallQuestion = _secondaryOccupancyDoc.SupportingWallsItemsInfo.CreateItemInfoDoc();

                List<List<PicklistItemInfo>> itemGroups = new List<List<PicklistItemInfo>>();
                List<string> groupNames = new List<string>();
                int selectedItemCount = 0;

                if (_secondaryOccupancyDoc.SupportingWallsItemsInfo.GetFirst(supportingWallQuestion))
                {
                    do
                    {
                        PicklistItemInfo itemInfo = new PicklistItemInfo();

                        itemInfo.tag = supportingWallQuestion.Tag;
                        itemInfo.group = supportingWallQuestion.Group;
                        itemInfo.value = (int)supportingWallQuestion.Percent;

                        if (itemInfo.group.Length == 0 || !groupNames.Contains(itemInfo.group))
                        {
                            // Sub group is an empty string.
                            groupNames.Add(itemInfo.group);
                            itemGroups.Add(new List<PicklistItemInfo>());
                        }
                        itemGroups[groupNames.LastIndexOf(itemInfo.group)].Add(itemInfo);
                        if (itemInfo.value > 0)
                        {
                            selectedItemCount += 1;
                        }
                    }
                    while (_secondaryOccupancyDoc.SupportingWallsItemsInfo.GetNext(supportingWallQuestion, supportingWallQuestion));
                }

                // have to extract out the inserted separator for the validation.                       
                if (itemGroups.Count + selectedItemCount - 1 != _pklstTypeOfConstruction._picklistItemList.Count)
                {
                    LoadTypeOfConstruction(true);
                }
                else
                {
                    for (int groupCtr = 0; groupCtr < itemGroups.Count; groupCtr++)
                    {
                        for (int itemCtr = 0; itemCtr < itemGroups[groupCtr].Count; itemCtr++)
                        {
                            _pklstTypeOfConstruction.SetPicklistItemValueByKey(itemGroups[groupCtr][itemCtr].tag, itemGroups[groupCtr][itemCtr].value);
                            if (itemGroups[groupCtr][itemCtr].value > 0)
                            {
                                // There should be only one per group chosen.
                                break;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>Initializes the type of construction.</summary>
        protected override void LoadTypeOfConstruction(bool clearPicklists)
        {
            SetSuspended(true);

            if (clearPicklists)
            {
                _pklstTypeOfConstruction.ClearPicklist();
            }

            // Establish the percent up/down steps.
            _pklstTypeOfConstruction.UpDownIncrement = 5;
            _pklstTypeOfConstruction.UpDownDecrement = 1;
            bool enabled = true;

            if (!_isSecondaryOccupancy)
            {
                // Fill the questions for the question section from the Item Hierarchy.
                string questionSectionTag = _pXVData.GetQuestionSectionTag((int)XVDataCmc.CmcQuestSection.TypeOfConstruction);
                _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref questionSectionTag);

                // Now get the questions.
                Questions questions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.TypeOfConstruction, true);

                // Get the information from the model.
                ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;
                int questionCount = questions.Count;
                ABPairSet questionFilter = new ABPairSet();
                XVData.CreateSectionFilter(questionFilter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.TypeOfConstruction]);

                for (int i = 0; i < questionCount; i++)
                {
                    double value = 0.0;
                    string tag = questions[i].Tag;
                    string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);
                    string group = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Group, _pXVData.ProfileCode);

                    ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(0));
                    root.GetAnswer(questionFilter, pair);
                    value = pair.Answer.GetDouble();
                    // Avoid question marks at the end of an item description in a combo box.  Go create question
                    // marks at the end of the description is a problem in the ComboItemHashTable.
                    string itemToLoad = desc;
                    itemToLoad = itemToLoad.Replace("&", "&&");
                    // Items with a group are added under that group. Items without a group are
                    // added ungrouped.
                    if (group.Length != 0)
                    {
                        _pklstTypeOfConstruction.AddPicklistItem(group, itemToLoad, tag, value, enabled);
                    }
                    else
                    {
                        _pklstTypeOfConstruction.AddPicklistItem(itemToLoad, tag, value, enabled);
                    }
                }
            }
            else
            {
                XVQuestionSectionItemInfoDoc supportingWallQuestion = _secondaryOccupancyDoc.SupportingWallsItemsInfo.CreateItemInfoDoc();

                if (_secondaryOccupancyDoc.SupportingWallsItemsInfo.GetFirst(supportingWallQuestion))
                {
                    do
                    {
                        double value = 0.0;
                        string tag = supportingWallQuestion.Tag;
                        string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(supportingWallQuestion.Desc, _pXVData.ProfileCode);
                        string group = _pXVWrit.Translator.IHEldaVioRealToDisp(supportingWallQuestion.Group, _pXVData.ProfileCode);
                        value = supportingWallQuestion.Percent;

                        // Avoid question marks at the end of an item description in a combo box.  Go create question
                        // marks at the end of the description is a problem in the ComboItemHashTable.
                        string itemToLoad = desc;
                        itemToLoad = itemToLoad.Replace("&", "&&");
                        if (group.Length != 0)
                        {
                            _pklstTypeOfConstruction.AddPicklistItem(group, itemToLoad, tag, value, enabled);
                        }
                        else
                        {
                            _pklstTypeOfConstruction.AddPicklistItem(itemToLoad, tag, value, enabled);
                        }
                    }
                    while (_secondaryOccupancyDoc.SupportingWallsItemsInfo.GetNext(supportingWallQuestion, supportingWallQuestion));
                }
            }
            _pklstTypeOfConstruction.SetTotalPercent();

            SetSuspended(false);
            AdjustLayout();
        }

        /// <summary>Initializes the unfinished check box.</summary>
        protected override void LoadUnfinished()
        {
            bool isUnfinished = _pXVData.Unfinished;
            if (_isSecondaryOccupancy)
            {
                // For a secondary, its own Unfinished flag replaces the model value.
                isUnfinished = _secondaryOccupancyDoc.Unfinished;
            }
            _chkUnfinished.Checked = isUnfinished;
        }

        /// <summary>Initializes the year built.</summary>
        protected override void LoadYearBuilt()
        {
            // Constrain the year control.
            _upDownYearBuilt.MinValue = 1600;
            SetMaxYear();
            SetWarningYear(1850);

            XWDateTime currDate = new XWDateTime(true);
            // The control defaults to the current year. A stored year is used only if it is later
            // than 1600.
            _upDownYearBuilt.Value = currDate.Year;
            int yearBuilt;  
            if (!_isSecondaryOccupancy)
            {
                yearBuilt = _pXVData.YearBuilt;
            }
            else
            {
                yearBuilt = _secondaryOccupancyDoc.YearBuilt;
            }
            
            if (yearBuilt > 1600)
            {
                _upDownYearBuilt.Value = yearBuilt;
            }
        }

        protected override void LoadNumberOfUnits() 
        {
            _numberOfUnits.Clear();

            if (!_isSecondaryOccupancy)
            {

                string primaryPurposeOrUse = _pXVData.PurposeOrUse;
                if (_pXVData.IsNumberOfUnitsUse(primaryPurposeOrUse))
                {
                    string primaryPurposeDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.PurposeOrUseDesc, _pXVData.ProfileCode);
                    _numberOfUnits.AddItem(primaryPurposeOrUse, primaryPurposeDesc, 0, _pXVData.NumberOfUnits);
                }
            } 
            else 
            {
                LoadNumUnitsForSecondaryOccupancy(_secondaryOccupancyDoc);
            }

            LoadNumUnitsForBuiltInSecondaries();

            // The number-of-units panel shows only if at least one occupancy is a units-based use.
            ShowNumUnits = _numberOfUnits.Count > 0 ? true : false;
        }

        /// <summary>
        /// Determines any built ins for the current doc, and,  if attached, adds their info to the view.
        /// </summary>
        private void LoadNumUnitsForBuiltInSecondaries() 
        {

            List<XVSecondaryOccupancyDoc> builtIns = new List<XVSecondaryOccupancyDoc>();
            GetBuiltInSecondaries(_secondaryOccupancyDoc, builtIns);
            foreach (XVSecondaryOccupancyDoc secondaryOcc in builtIns)
            {
                LoadNumUnitsForSecondaryOccupancy(secondaryOcc);
            }
        }

        private void LoadNumUnitsForSecondaryOccupancy(XVSecondaryOccupancyDoc secondaryOcc) 
        {
            string purposeOrUse = secondaryOcc.PurposeTag;
            // Uses that are not units-based add no row.
            if (!_pXVData.IsNumberOfUnitsUse(purposeOrUse))
            {
                return;
            }
            string purposeOrUseDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(secondaryOcc.PurposeDesc, _pXVData.ProfileCode);
            // Secondaries are keyed by purpose tag and Number. The primary uses Number 0.
            _numberOfUnits.AddItem(purposeOrUse, purposeOrUseDesc, secondaryOcc.Number, secondaryOcc.NumberOfUnits);
        }

        protected override bool OkayToPromptThatDataHasChanged(bool checkPurpose, bool checkAvgStoryHeight, 
                                        bool checkQuality, bool checkFoundation, bool checkBasementQuality,
                                        bool checkTypeOfConstruction, bool checkSecondaryOccupancies)
        {
            return false;
        }

        /// <summary>
        /// Populates the input data blocks cached during OnEnter.
        /// This method is backed by the CachePtrs virtual method.
        /// </summary>
        protected override void PopulateInputDataBlocks()
        {
            string CSFInputDataBlock = "";
            string EWFInputDataBlock = "";
            string FInputDataBlock = "";
            string FPInputDataBlock = "";
            string FSInputDataBlock = "";
            string HCInputDataBlock = "";
            string IWSInputDataBlock = "";
            string PUInputDataBlock = "";
            string QInputDataBlock = "";
            string RCInputDataBlock = "";
            string RFSInputDataBlock = "";
            string ROInputDataBlock = "";
            string TCInputDataBlock = "";
            string FMInputDataBlock = "";
            string WDInputDataBlock = "";
            string GBLInputDataBlock = "";
            string USInputDataBlock = "";
            string KITInputDataBlock = "";
            string BTHInputDataBlock = "";
            string BELRINEXInputDataBlock = "";
            string CCInputDataBlock = "";

            // Caches every component block on entry so ResetInputData can restore them.
            _pXVData.PopulateCachedInputDataBlocks(ref CSFInputDataBlock, ref EWFInputDataBlock,
                  ref FInputDataBlock, ref FPInputDataBlock, ref FSInputDataBlock, ref HCInputDataBlock,
                  ref IWSInputDataBlock,
                  ref PUInputDataBlock, ref QInputDataBlock, ref RCInputDataBlock, ref RFSInputDataBlock,
                  ref ROInputDataBlock, ref TCInputDataBlock, ref FMInputDataBlock, ref WDInputDataBlock,
                  ref GBLInputDataBlock, ref USInputDataBlock, ref KITInputDataBlock, ref BTHInputDataBlock,
                  ref BELRINEXInputDataBlock, ref CCInputDataBlock);

            _CSFInputDataBlock = CSFInputDataBlock;
            _EWFInputDataBlock = EWFInputDataBlock;
            _FInputDataBlock = FInputDataBlock;
            _FPInputDataBlock = FPInputDataBlock;
            _FSInputDataBlock = FSInputDataBlock;
            _HCInputDataBlock = HCInputDataBlock;
            _IWSInputDataBlock = IWSInputDataBlock;
            _PUInputDataBlock = PUInputDataBlock;
            _QInputDataBlock = QInputDataBlock;
            _RCInputDataBlock = RCInputDataBlock;
            _RFSInputDataBlock = RFSInputDataBlock;
            _ROInputDataBlock = ROInputDataBlock;
            _TCInputDataBlock = TCInputDataBlock;
            _FMInputDataBlock = FMInputDataBlock;
            _WDInputDataBlock = WDInputDataBlock;
            _GBLInputDataBlock = GBLInputDataBlock;
            _USInputDataBlock = USInputDataBlock;
            _KITInputDataBlock = KITInputDataBlock;
            _BTHInputDataBlock = BTHInputDataBlock;
            _BELRINEXInputDataBlock = BELRINEXInputDataBlock;
            _CCInputDataBlock = CCInputDataBlock;
        }

        /// <summary>Reload Type Of Construction special picklists.</summary>
        protected override void ReloadTypeOfConstruction()
        {

            // The reloading flag makes HandleFoundationChanged skip its edit bookkeeping while the
            // picklists are refilled.
            SetReloadingTypeOfConstruction(true);

            // There is no seen flag for type of construction, so ... when a question is used to fill the picklist
            // it is considered "seen" even if it is not applied.  Only answers that are used are considered called.
            string questionSectionTag = "";
            // The list before refill is the baseline. Tags that drop out after the refill have
            // their answers deleted.
            Questions defaultQuestions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.TypeOfConstruction);
            // The questions are refilled only when type of construction has been edited. Otherwise
            // both lists are the same and nothing is deleted.
            if (_pXVData.GetQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.TypeOfConstruction))
            {
                questionSectionTag = _pXVData.GetQuestionSectionTag((int)XVDataCmc.CmcQuestSection.TypeOfConstruction);
                _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref questionSectionTag);
            }

            Questions currQuestions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.TypeOfConstruction);
            int defaultQuestionCount = defaultQuestions.Count;
            int currQuestionCount = currQuestions.Count;
            for (int defaultQuestynCtr = 0; defaultQuestynCtr < defaultQuestionCount; defaultQuestynCtr++)
            {
                string defaultTag = defaultQuestions[defaultQuestynCtr].Tag;
                bool isDead = true;
                for (int currQuestynCtr = 0; currQuestynCtr < currQuestionCount; currQuestynCtr++)
                {
                    string currTag = currQuestions[currQuestynCtr].Tag;
                    if (defaultTag == currTag)
                    {
                        isDead = false;
                        break;
                    }
                }
                // If it's a question that is not in the current list (is dead on TYPE_OF_CONSTRUCTION), delete from model.
                if (isDead)
                {
                    ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;
                    ABPairSet filter = new ABPairSet();
                    XVData.CreateSectionFilter(filter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.TypeOfConstruction]);
                    root.DeleteAnswer(filter, new ABQuestion(defaultTag));
                }

            }


            SetSuspended(true);
            // Both picklists are hidden while they rebuild and shown again afterwards.
            _pklstTypeOfConstruction.Hide();
            _pklstFoundation.Hide();

            // Always clear Foundation because the user can come back to the structure section and change the stories which
            // causes the Foundation to be changed from the default implied value by Type of Construction back to 22 when 
            // the user clicks OK.  Then clicking NEXT prompts for data be reloaded again in OnLeave.
            bool clearFoundation = true;
            LoadFoundation(clearFoundation);

            LoadTypeOfConstruction(clearFoundation);

            _pklstFoundation.Show();
            _pklstTypeOfConstruction.Show();

            SetSuspended(false);

            AdjustLayout();
            ResumeLayout();

            SetReloadingTypeOfConstruction(false);
        }


        /// <summary>Resets the input data blocks to the ones cached during OnEnter.
        /// This method is backed by the ResetPtrs virtual method.</summary>
        protected override void ResetInputData()
        {
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.CommonStructureFixtures, _CSFInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.ExteriorWallFinish, _EWFInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.Foundation, _FInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.FireplaceSystems, _FPInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.FloorSystem, _FSInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.ComboHeatingAndCoolingSystems, _HCInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.InteriorWallSystem, _IWSInputDataBlock);
            // The structure section restores from the Q block.
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.Quality, _QInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.RoofSystem, _RFSInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.RoofType, _ROInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.RoofCovering, _RCInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.TypeOfConstruction, _TCInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.FoundationMaterial, _FMInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.WindowDensity, _WDInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.Global, _GBLInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.UnitSize, _USInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.Kitchens, _KITInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.Bathrooms, _BTHInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.Entry, _BELRINEXInputDataBlock);
            _pXVData.ResetInputData((int)XVDataCmc.CmcQuestSection.ConstructionClass, _CCInputDataBlock);
        }

        protected override void SaveBasementQuality(bool clear)
        {
            // With no rows there is nothing to save. This also prevents index 0 from being read on
            // an empty control.
            if (_belowGradeUse.Count <= 0)
            {
                return;
            }
            XVSecondaryOccupanciesDoc occDocs;
            // This document is only filled for the primary. A secondary reads its own
            // additional-uses list.
            XVDoc currXVDoc = new XVDoc();  // Only used for Primary

            // The primary occupancy wouldn't pass back any secondary occs (built-ins in this case).  Primaries have the actual secondaries.
            XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc();
            if (!_isSecondaryOccupancy)
            {
                _pXVData.PutBasementQuality((string)_belowGradeUse.GetQualityTag(0));
                _pXVData.PutBelowGradeUse((int)_belowGradeUse.GetBelowGradeUse(0));
                currXVDoc.CloneReferenceFrom(_pXVData.EstData); // Get latest version
                // Secondaries are in the XVDoc keeps 
                occDocs = currXVDoc.SecondaryOccupancies;
            }
            else
            {
                occDocs = _secondaryOccupancyDoc.AdditionalOccupanciesUses;
                SaveSecondaryBelowGradeUse(_secondaryOccupancyDoc, 0);
            }
             // Now save the secondaries.
            int index = 1;
            if (occDocs.GetFirst(secOccDoc))
            {
                do
                {

                    if (secOccDoc.Attached)
                    {
                        // Don't save attached second occupancy.
                        break;
                    }
                    SaveSecondaryBelowGradeUse(secOccDoc, index);
                    index++;

                }
                while (occDocs.GetNext(secOccDoc, secOccDoc));
            }
        
            if (clear == true)
            {
                _belowGradeUse.Clear();
            }
 
        }

        private void SaveSecondaryBelowGradeUse(XVSecondaryOccupancyDoc secondaryOccupancyDoc, int index)
        {
            secondaryOccupancyDoc.BasementQualityDesc = _belowGradeUse.GetQualityDesc(index);
            secondaryOccupancyDoc.BasementQualityTag = _belowGradeUse.GetQualityTag(index);
            secondaryOccupancyDoc.BelowGradeUse = _belowGradeUse.GetBelowGradeUse(index);
        }

        /// <summary>Saves global questions that can be included in the computation.
        /// This method is backed by the IncludeQuestion virtual method.
        /// BELOW_GRADE_LEVELS, DIAPHRAGM_SLURRY_WALLS, DEEP_PILINGS</summary>
        protected override void SaveGlobalQuestions(bool clearNonApplicableAnswers)
        {

            if (!_isSecondaryOccupancy)
            {
                Questions questions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.Global);
                ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;
                ABPairSet accessFilter = new ABPairSet();
                XVData.CreateSectionFilter(accessFilter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Global]);
   
                int questionCount = questions.Count;
                for (int i = 0; i < questionCount; i++)
                {
                    Question question = questions[i];
                    string tag = question.Tag;
                    switch (tag)
                    {
                        // BGL is written through PutBelowGradeLevels. DSW and DP are stored as
                        // answers 1 or 0.
                        case "BGL":
                            int bgLevelsValue = GetBelowGradeLevelsValueToSave(clearNonApplicableAnswers);
                            _pXVData.PutBelowGradeLevels(bgLevelsValue);
                            break;
                        case "DSW":
                            bool includeDiaphragmSlurryWalls = GetIncludeDiaphragmSlurryWalls(clearNonApplicableAnswers);
                            int modelValue = includeDiaphragmSlurryWalls ? 1 : 0;
                            ABPair pairDSW = new ABPair(tag, modelValue);
                            root.SaveAnswer(accessFilter, pairDSW);
                            break;
                        case "DP":
                            bool includeDeepPilings = GetIncludeDeepPilings(clearNonApplicableAnswers);
                            modelValue = includeDeepPilings ? 1 : 0;
                            ABPair pairDP = new ABPair(tag, modelValue);
                            root.SaveAnswer(accessFilter, pairDP);
                            break;
                        default:
                            break;
                    }
                }


            }
            else
            {
                XVQuestionSectionItemInfoDoc gblQuestion = _secondaryOccupancyDoc.GBLItemsInfo.CreateItemInfoDoc();
                if (_secondaryOccupancyDoc.GBLItemsInfo.GetFirst(gblQuestion))
                {
                    do
                    {
                        string tag = gblQuestion.Tag;

                        int modelValue;
                        switch (tag)
                        {
                            // For a secondary, each answer is stored in the item's Percent field.
                            case "BGL":
                                modelValue = GetBelowGradeLevelsValueToSave(clearNonApplicableAnswers);
                                gblQuestion.Percent = modelValue;
                                break;
                            case "DSW":
                                bool includeDiaphragmSlurryWalls = GetIncludeDiaphragmSlurryWalls(clearNonApplicableAnswers);
                                modelValue = includeDiaphragmSlurryWalls ? 1 : 0;
                                gblQuestion.Percent = modelValue;
                                break;
                            case "DP":
                                bool includeDeepPilings = GetIncludeDeepPilings(clearNonApplicableAnswers);
                                modelValue = includeDeepPilings ? 1 : 0;
                                gblQuestion.Percent = modelValue;
                                break;
                            default:
                                break;
                        }
                    }
                    while (_secondaryOccupancyDoc.GBLItemsInfo.GetNext(gblQuestion, gblQuestion));
                }
            }
        }

        /// <summary>Return the value to use when calculating XV based on the answers that were last loaded.</summary>
        private int GetBelowGradeLevels()
        {
            // The foundation is saved first, and stories for the primary, so the refilled
            // questions reflect the current page.
            SaveFoundation(false);      
            bool foundBGL = false;
            if (!_isSecondaryOccupancy)
            {
                SaveNumberOfStories();
                string questionSectionTag = _pXVData.GetQuestionSectionTag((int)XVDataCmc.CmcQuestSection.Global);
                _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref questionSectionTag);
                Questions questions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.Global, true);
                // does this global question exist for this primary use
                int questionCount = questions.Count;
                for (int i = 0; i < questionCount; i++)
                {
                    Question globalQuestion = questions[i];
                    if (globalQuestion.Tag == "BGL")
                    {
                        foundBGL = true;
                        break;
                    }
                }
            }
            else
            {
                // Have to manually run fill for Secondary Occs.
                _secondaryOccupancyDoc.StructureDataNeedsReset = true;
                _pXVData.FillStructureInputsAndDefaultsForSecondaryOcc(false, false, false, true);

                XVQuestionSectionItemInfoDoc gblQuestion = _secondaryOccupancyDoc.GBLItemsInfo.CreateItemInfoDoc();
                if (_secondaryOccupancyDoc.GBLItemsInfo.GetFirst(gblQuestion))
                {
                    do
                    {
                        if (gblQuestion.Tag == "BGL")
                        {
                            foundBGL = true;
                            break; 
                        }

                    } while (_secondaryOccupancyDoc.GBLItemsInfo.GetNext(gblQuestion, gblQuestion));
                }
            }

            // A use without a BGL question reports 0 regardless of the control value.
            if (!foundBGL) 
            {
                return 0;       // No below grade levels for this particular use.
            } 

            return _upDownBelowGradeLevels.Value;
        }

        /// <summary>
        /// Handle the case where ShowBelowGradeLevels is false but the value was left in the UpDown control.
        /// </summary>
        private int GetBelowGradeLevelsValueToSave(bool clearNonApplicableAnswer)
        {
            // For a primary that is clearing non-applicable answers, a hidden control saves 0. In
            // every other case the value is at least 1. For example, a control value of 0 saves 1,
            // and a value of 3 saves 3.
            return clearNonApplicableAnswer && !_isSecondaryOccupancy ? (ShowBelowGradeLevels ? _upDownBelowGradeLevels.Value : 0) : Math.Max(1, _upDownBelowGradeLevels.Value);
        }

        private bool GetIncludeDiaphragmSlurryWalls(bool clearNonApplicableAnswer)
        {
            // A hidden box saves false only for a primary that is clearing. Otherwise the checkbox
            // state is saved.
            return clearNonApplicableAnswer && !_isSecondaryOccupancy ? (ShowDiaphragmSlurryWalls ? _cbDiaphragmSlurryWalls.Checked : false) : _cbDiaphragmSlurryWalls.Checked;
        }

        private bool GetIncludeDeepPilings(bool clearNonApplicableAnswer)
        {
            return clearNonApplicableAnswer && !_isSecondaryOccupancy ? (ShowDeepPilings ? _cbDeepPilings.Checked : false) : _cbDeepPilings.Checked;
        }

        /// <summary>
        /// Saves the foundation percentages.
        /// This method is backed by the ClearPicklist, PositionPicklist, PutPicklist, and SaveFoundationItems virtual methods.
        /// </summary>
        protected override void SaveFoundation(bool clearPicklists)
        {

            if (!_isSecondaryOccupancy)
            {
                // Get the questions for the question section.
                Questions questions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.Foundation, true);

                // Get the information from the model.
                ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;

                int questionCount = questions.Count;
                ABPairSet questionFilter = new ABPairSet();
                XVData.CreateSectionFilter(questionFilter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Foundation]);
                for (int i = 0; i < questionCount; i++)
                {
                    string tag = questions[i].Tag;
                    // Every foundation question is written with the picklist's value, including
                    // questions with no row.
                    int value = _pklstFoundation.GetValueByKey(tag);
                    ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(value));
                    root.SaveAnswer(questionFilter, pair);
                }
            }
            else
            {
                XVQuestionSectionItemInfoDoc foundationQuestion = _secondaryOccupancyDoc.FoundationItemsInfo.CreateItemInfoDoc();
                if (_secondaryOccupancyDoc.FoundationItemsInfo.GetFirst(foundationQuestion))
                {
                    do
                    {
                        string tag = foundationQuestion.Tag;
                        int value = _pklstFoundation.GetValueByKey(tag);
                        foundationQuestion.Percent = value;
                    }
                    while (_secondaryOccupancyDoc.FoundationItemsInfo.GetNext(foundationQuestion, foundationQuestion));
                }

            }
            // The picklist is cleared only after the values have been read from it.
            if (clearPicklists == true)
            {
                _pklstFoundation.ClearPicklist();
            }
        }

        /// <summary>Saves the profile.
        /// This method is backed by the ApplyButtons, ClearPicklist, InitializePicklist,
        /// and PutPicklist virtual functions.</summary>
        protected override void SaveProfile()
        {
            // int zero is the initial value if the stories field is blank. If it remains, issue an error that the value is 
            // required and don't allow the wizard to move forward.

            int storiesValue = 0;
            // A value of 0 means blank and is stored as-is.
            storiesValue = _upDownStories.Value;
                     
            if (!_isSecondaryOccupancy)
            {
                _pXVData.PutProfile(storiesValue);
            }
            else
            {
                _secondaryOccupancyDoc.Stories = storiesValue;
            }
        }

        /// <summary>Saves the roofing squre footage.</summary>
        protected override void SaveRoofingSquareFootage()
        {
            _pXVData.SaveRoofingSquareFootage();
        }

        /// <summary>Saves the unfinished check box.</summary>
        protected override void SaveUnfinished()
        {
            bool isUnfinished = _chkUnfinished.Checked;
            if (!_isSecondaryOccupancy)
            {
                _pXVData.PutUnfinished(isUnfinished);
            }
            else
            {
                _secondaryOccupancyDoc.Unfinished = isUnfinished;
            }
        }

        /// <summary>Sets the foundation items.
        /// This method is backed by the SaveFoundationItems virtual method.</summary>
        protected override void SetFoundationItems(bool gotFocus)
        {
            Questions questions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.Foundation, true);

            // Get the information from the model.
            ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;
            int questionCount = questions.Count;
            ABPairSet foundationFilter = new ABPairSet();
            XVData.CreateSectionFilter(foundationFilter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Foundation]);

            for (int i = 0; i < questionCount; i++)
            {
                string tag = questions[i].Tag;
                int value = _pklstFoundation.GetValueByKey(tag);
                ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(value));
                root.SaveAnswer(foundationFilter, pair);
            }

            // Set the Foundation outputs used by the rest of the section.
            if (gotFocus)
            {
                // Got-focus and lost-focus derive different foundation outputs from the saved
                // answers.
                SetFoundationWhenGotFocus(root);
            }
            else
            {
                SetFoundationWhenLostFocus(root);
            }
        }

        /// <summary>Sets the type of construction items.
        /// This method is backed by the SaveTypeOfConstructionItems virtual method.</summary>
        protected override void SetTypeOfConstructionItems(bool gotFocus)
        {
            // Get the questions for the question section.
            Questions questions = _pXVData.GetQuestions((int)XVDataCmc.CmcQuestSection.TypeOfConstruction, true);

            // Get the information from the model.
            ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;
            int questionCount = questions.Count;
            ABPairSet tocFilter = new ABPairSet();
            XVData.CreateSectionFilter(tocFilter, XVDataCmc.cmcSectionTags[(int)XVDataCmc.CmcQuestSection.TypeOfConstruction]);

            for (int i = 0; i < questionCount; i++)
            {
                string tag = questions[i].Tag;
                int value = _pklstTypeOfConstruction.GetValueByKey(tag);
                ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(value));
                root.SaveAnswer(tocFilter, pair);
            }

            // Set the Type of Construction outputs used by the rest of the section.
            if (gotFocus)
            {
                SetTypeOfConstructionWhenGotFocus(root);
            }
        }

        /// <summary>
        /// Saves the average story height.
        /// This method is backed by PutAvgStoryHeight.
        /// </summary>
        protected override void SaveAvgStoryHeight()
        {
            int avgStoryHeightValue = _upDownAvgStoryHeight.Value;
            if (!_isSecondaryOccupancy)
            {
                _pXVData.PutAvgStoryHeight(avgStoryHeightValue);
            }
            else
            {
                _secondaryOccupancyDoc.AverageStoryHeight = avgStoryHeightValue;
            }
        }

        protected override void SaveNumberOfUnits() 
        {
            XVSecondaryOccupanciesDoc occDocs;
            // I'm using the XVDoc in order to update a local copy of the secondary occs instead of just referencing.
            // This may be needed to keep in sync with interview.
            XVDoc currXVDoc = new XVDoc();     // Only used for Primary
            // The primary occupancy wouldn't pass back any secondary occs (built-ins in this case).  Primaries have the actual secondaries.
            XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc();
            if (!_isSecondaryOccupancy)
            {
                string purposeOrUse = _pXVData.PurposeOrUse;
                // The primary's row is keyed by its purpose and Number 0.
                int numUnits = _numberOfUnits.GetNumUnitsFromForm(purposeOrUse, 0);                
                _pXVData.PutNumberOfUnits(numUnits);   
                currXVDoc.CloneReferenceFrom(_pXVData.EstData); // Get latest version
                // Secondaries are in the XVDoc keeps 
                occDocs = currXVDoc.SecondaryOccupancies;
            }
            else
            {
                occDocs = _secondaryOccupancyDoc.AdditionalOccupanciesUses;
                SaveNumUnitsForSecondaryOccupancy(_secondaryOccupancyDoc);
            }

            // Now save the secondaries.
            if (occDocs.GetFirst(secOccDoc))
            {
                do
                {  
                    SaveNumUnitsForSecondaryOccupancy(secOccDoc);

                }
                while (occDocs.GetNext(secOccDoc, secOccDoc));
            }
            
        }

        private void SaveNumUnitsForSecondaryOccupancy(XVSecondaryOccupancyDoc secondaryOcc) 
        {
            string purposeOrUse = secondaryOcc.PurposeTag;
            int numUnits = _numberOfUnits.GetNumUnitsFromForm(purposeOrUse, secondaryOcc.Number);
            secondaryOcc.NumberOfUnits = numUnits;
        }

    protected override bool GetAvgStoryHeightStructVarEdited()
    {
        return _pXVData.GetStructVarEdited((int)XVDataCmc.CmcStructVar.AverageStoryHeight);
    }

    protected override void DoSFDetailCustomizations()
    {

        XVSqFtDetailsDoc sqfDetailDocs;
        sqfDetailDocs = _isSecondaryOccupancy ? _secondaryOccupancyDoc.SqFtDetails : 
            _pXVData.NewXVDoc.XVSqFtDetails;
 

        // If there are no square foot detail items, the stories is not constrained.
        bool hasDetailItems = sqfDetailDocs.Count > 0;
        // Stories and below-grade levels are editable only when there is no SF detail and the
        // estimate is not read-only. The asterisks mark values that come from the SF detail.
        bool hasNoSFDetailItem = sqfDetailDocs.Count == 0 && !_pXVWrit.IsReadOnly;
        _upDownStories.Enabled = hasNoSFDetailItem;
        _upDownBelowGradeLevels.Enabled = hasNoSFDetailItem;
        _lblNumberOfStoriesAsterisk.Visible = hasDetailItems;
        _lblBelowGradeLevelsAsterisk.Visible = hasDetailItems;

        DoFoundationCustomizationsFromSFDetail();

        // The flag is cleared after applying, so LoadFoundation and LoadGlobalQuestions do not
        // apply the SF detail again.
        sqfDetailDocs.SquareFootageDetailsChanged = false;
    }

    protected override void DoFoundationCustomizationsFromSFDetail()
    {
        XVSqFtDetailsDoc sqfDetailDocs;
        sqfDetailDocs = _isSecondaryOccupancy ? _secondaryOccupancyDoc.SqFtDetails : 
            _pXVData.NewXVDoc.XVSqFtDetails;
        // If there are no square foot detail items, the foundation percents are not constrained.
        bool hasDetailItems = sqfDetailDocs.Count > 0;
        bool hasNoSFDetailItem = sqfDetailDocs.Count == 0 && !_pXVWrit.IsReadOnly;
        foreach (PicklistItem pickListItem in _pklstFoundation._picklistItemList)
        {
            switch (pickListItem.Key)
            {
                case "B":
                    pickListItem.SetSpinBoxHasBeenEdited(hasDetailItems);   // Doesn't have the flag set if it was edited by the user, but has an SFDetail
                    SetPicklistItemEnabledFromSFDetail(pickListItem, hasNoSFDetailItem);
                    if (hasDetailItems)
                    {
                        PositionAsterisk(_lblBasementAsterisk, pickListItem);
                    }
                    break;
                case "HB":
                    pickListItem.SetSpinBoxHasBeenEdited(hasDetailItems);   // Doesn't have the flag set if it was edited by the user, but has an SFDetail
                    SetPicklistItemEnabledFromSFDetail(pickListItem, hasNoSFDetailItem);

                    if (hasDetailItems) 
                    {
                        PositionAsterisk(_lblHalfBasementAsterisk, pickListItem);
                    }
                    break;
            }
            // Every row is marked checked, whatever its key.
            pickListItem.CheckBoxChecked = true;
        }
        ShowHideFoundationAsterisks(hasDetailItems);

        // With SF detail, the basement and half-basement rows are fixed, and the other rows lose
        // those choices.
        if (hasDetailItems) 
        {
            // Basement OR Half - Basements are always applicable if they appear!  Nothing else can be applicable!
            RemoveBasementItems();
        }
    }

    private void ShowHideFoundationAsterisks(bool hasSFDetail) 
    {
        // An asterisk shows only when SF detail exists and the item has a non-zero percentage.
        bool hasBasement = hasSFDetail && (_pklstFoundation.GetValueByKey("B") > 0);
        bool hasHalfBasement = hasSFDetail && (_pklstFoundation.GetValueByKey("HB") > 0);
        _lblBasementAsterisk.Visible = hasBasement;
        _lblHalfBasementAsterisk.Visible = hasHalfBasement;
    }

    private void SetPicklistItemEnabledFromSFDetail(PicklistItem pickListItem, bool enabled)
    {
        if (enabled)
        {
            // original
            pickListItem.ComboBoxIsEnabled = true;
            pickListItem.UpDownIsEnabled = true;
            pickListItem.AddRemoveIsVisible = true;
        }
        else
        {
            pickListItem.ComboBoxIsEnabled = false;
            pickListItem.UpDownIsEnabled = false;
            // When locked, the add/remove button stays visible only on the add row, only when the
            // estimate is not read-only, and only when there is no full-basement detail.
            pickListItem.AddRemoveIsVisible = pickListItem.IsAddItem && !HasFullBasementDetail() && !_pXVWrit.IsReadOnly;
        }
    }

    private bool HasFullBasementDetail()
    {
        XVSqFtDetailsDoc sqfDetailDocs;
        sqfDetailDocs = _isSecondaryOccupancy ? _secondaryOccupancyDoc.SqFtDetails : 
           _pXVData.NewXVDoc.XVSqFtDetails;

        // Essentially counts the basements.
        List<XVSqFtDetailDoc> sqFtDetails = XVData.GetSFDetailItems(sqfDetailDocs, XVSqFtUtil.GradeType.Below);
        if (sqFtDetails.Count == 0)
        {
            return false;
        }

        // If there is a basement there can be only 1 basement item question on the picklist.
        XVSqFtDetailDoc sqFtDetail = sqFtDetails[0];
        // Only the first basement detail is checked. A value of 100 or more counts as a full
        // basement. For example, 100 is full and 60 is not.
        return (sqFtDetail.PercentOfGround >= 100);
    }

    /// <summary>
    /// Positions the asterisk to the right of and on the same line as the labels that have square footage detail.
    /// </summary>
    /// <param name="asteriskLabel"></param>
    private void PositionAsterisk(Label asteriskLabel, PicklistItem pickListItem)
    {
        // The asterisk sits 4 pixels right of the foundation panel and 4 pixels below the item's
        // top, measured in the panel's parent coordinates.
        int left = _pnlFoundationType.Left + _pnlFoundationType.Width + 4;
        int top = _pnlFoundationType.Top + _pklstFoundation.Top + pickListItem.Top + 4;

        asteriskLabel.Left = left;
        asteriskLabel.Top = top;
    }

    /// <summary>
    /// Removes the Basement and Half-basement items in the case of a multi level below grade that has level item questions.
    /// </summary>
    private void RemoveBasementItems()
    {
        String key;
        foreach (PicklistItem pickListItem in _pklstFoundation._picklistItemList)
        {
            key = pickListItem.Key;
            switch (key)
            {
                // The B and HB rows keep their own choices. Every other row loses B and HB from
                // its combo box.
                case ("B"):
                case ("HB"):
                    break;
              default:
                    // Because we removed the PicklistComboItem from the model where created it can never be added. 
                    // This does not remove it from the Picklist so we only need to worry about the case where 
                    // they have been added.
                    pickListItem.RemoveComboBoxItem("B");                   // Basement
                    pickListItem.RemoveComboBoxItem("HB");                  // Half-basement
                    break;
            }
        }
    }
        #endregion // Overriden Methods

#endregion // Methods

        private struct PicklistItemInfo
        {
            public string tag;
            public string group;
            public int value;
        }

    }       // End StructureSectionCmc

}
