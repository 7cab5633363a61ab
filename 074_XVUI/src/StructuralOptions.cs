/*
 * Builds the structural-options page as one StructuralOptionsSection for the primary building plus
 * one section per attached secondary occupancy, and passes loading, focus, saving and validation
 * down to those sections. LoadData disposes and rebuilds the attached sections on every call by
 * walking the secondary-occupancy tree depth first. Along the way, each unattached occupancy is
 * added as a use type to the most recently created section, or to the primary section if none has
 * been created yet. ValidatePage walks the same tree again and numbers attached buildings as it
 * meets them. For non-commercial data dimensioned by "HBC", SaveData clears the primary section's
 * use types instead of saving it, and ValidatePage does not validate the primary section.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Ixrerio.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.EWD;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.ProjPLShared;


namespace XV.UI
{
	/// <summary>
	/// Summary description for StructuralOptions.
	/// </summary>
	public class StructuralOptions : XVWriterChild, IFocusableControl
	{
		// VAR DEFINITIONS
		private XVData			        _pXVData;
        private XVWriter	            _pXVWrit;

        /// <summary>
        /// Section for the primary building. It is created once in the constructor and kept for the
        /// life of the page, unlike the attached sections.
        /// </summary>
        private StructuralOptionsSection _pStructuralOptionsSection;
        /// <summary>
        /// Target for unattached occupancies during LoadSecondaryOccupancies. LoadData resets it to
        /// the primary section, and it then moves to each attached section as that section is
        /// created.
        /// </summary>
        private StructuralOptionsSection _pCurrentStructure;
        /// <summary>
        /// Attached-building sections in the order the tree walk finds them. Index i is shown as
        /// attached building i + 1 in the card labels.
        /// </summary>
        private List<StructuralOptionsSection> _secondaryOccSections;
        /// <summary>
        /// Passed to every section's Initialize, and marked as seen in SaveData.
        /// </summary>
        private int                     _uiSectionSeen;
        private bool                    _isCommercial;

        /// <summary>
        /// The page ID is stored in the inherited _type. Only the primary section exists after
        /// construction; attached sections are created by LoadData.
        /// </summary>
        public StructuralOptions( XVData xvData, XVWriter xvWrit, int pageID, int uiSectionSeen, bool isCommercial )
		{
			_type = pageID;
			
			this._pXVData = xvData;
			this._pXVWrit = xvWrit;
            _uiSectionSeen = uiSectionSeen;
            _isCommercial = isCommercial;

            _secondaryOccSections = new List<StructuralOptionsSection>();

			// Main Structural Options Section
            _pStructuralOptionsSection = new StructuralOptionsSection();
            // Initialize runs before the section is added to Controls, so the section is
            // configured before it is parented.
            _pStructuralOptionsSection.Initialize(_pXVData, _pXVWrit, uiSectionSeen, isCommercial);

			if( _pStructuralOptionsSection != null )
			{
				this.Controls.Add( _pStructuralOptionsSection );
			}

			// Only the primary section gets a tab index here; attached sections added later by
			// LoadData get none from this class.
			SetTabOrders();
		}

		private void SetTabOrders()
		{
            if (_pStructuralOptionsSection != null)
                _pStructuralOptionsSection.TabIndex = 0;
		}

        /// <summary>
        /// Runs the primary section's pre-navigation prompts, then each attached section's in list
        /// order. It stops at the first section that returns false and reports false, so later
        /// sections are not prompted. It returns true when every section agrees, including when
        /// there are no attached sections.
        /// </summary>
        public  bool    HandleSpecialCases()
        {
            if (_pStructuralOptionsSection != null && !_pStructuralOptionsSection.HandleAnyNeededPromptsBeforeNavigate())
                return false;

            int ctr = _secondaryOccSections.Count;

            for (int i = 0; i < ctr; ++i)
            {
                StructuralOptionsSection structural = _secondaryOccSections[i];

                if (!structural.HandleAnyNeededPromptsBeforeNavigate())
                    return false;
            }

            return true;
        }

        public override void LoadData()
        {
            // The HBC flag can only be true for non-commercial data; for commercial data it is
            // always false.
            bool isDimensionByHBC = (!_isCommercial) && _pXVData.DimensionedBy == "HBC";
            _pStructuralOptionsSection.SetIsAgriculturalAndDimensionedByHBC(isDimensionByHBC);

            // reset panels
            int ctr = _secondaryOccSections.Count;
            StructuralOptionsSection panel;

            // Sections from a previous load are removed from Controls and disposed before the list
            // is cleared, so repeated LoadData calls don't stack duplicate sections.
            for (int i = 0; i < ctr; ++i)
            {
                panel = _secondaryOccSections[i];
                this.Controls.Remove(panel);
                panel.Dispose();
            }

            _secondaryOccSections.Clear();
            // end rest


            XVDoc xvDoc = _pXVData.NewXVDoc;
            XVSecondaryOccupanciesDoc secondaryOccDoc = xvDoc.SecondaryOccupancies;

            string usePurposeType = _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc);

            // The primary use type comes from the displayed purpose description and the primary
            // occupancy area. The area is cast to int, which drops any fractional part.
            _pStructuralOptionsSection.AddUseType(usePurposeType, (int)_pXVData.PrimaryOccupancySF);



            // Reset before the walk so unattached occupancies found before any attached one go to
            // the primary section.
            _pCurrentStructure = _pStructuralOptionsSection;

            LoadSecondaryOccupancies(secondaryOccDoc);

            string cardLabel;

            // Worked example: the second attached section with TotalSF 2500 gets
            // XVRS.ATTACHED_BUILDING_ + " 2 (2,500 " + XVRS._SQDOT_FTDOT. A TotalSF of 0 or less
            // adds no area suffix.
            for (int i = 0; i < _secondaryOccSections.Count; ++i)
            {
                StructuralOptionsSection secOccSection = _secondaryOccSections[i];
                int buildingID = i + 1;
                cardLabel = XVRS.ATTACHED_BUILDING_ + ' ' + buildingID.ToString();

                if (secOccSection.TotalSF > 0)
                    cardLabel += " (" + secOccSection.TotalSF.ToString("#,#") + ' ' + XVRS._SQDOT_FTDOT;

                secOccSection.CardText = cardLabel;
                // CardText is set before the section's LoadData runs.
                secOccSection.LoadData();
            }

            // The primary card is labelled the same way, after all attached sections have been
            // loaded.
            cardLabel = XVRS.PRIMARY_BUILDING;

            if (_pStructuralOptionsSection.TotalSF > 0)
                cardLabel += " (" + _pStructuralOptionsSection.TotalSF.ToString("#,#") + ' ' + XVRS._SQDOT_FTDOT;

            if (_pStructuralOptionsSection != null)
            {
                _pStructuralOptionsSection.CardText = cardLabel;
                _pStructuralOptionsSection.LoadData();
            }

            if (_pStructuralOptionsSection != null)
                _pStructuralOptionsSection.OccupancyDimensionedBy = _pXVData.DimensionedBy;

            int pageForFocusAndInterview;

            // Both branches use this page's WinID. That one ID becomes the focus page, is marked
            // visited in the interview, and becomes the current page.
            if (_isCommercial)
                pageForFocusAndInterview = WinID; // this page (XVData.XVPage.OCCUPANCY_STRUCTURE of another version)
            else
                pageForFocusAndInterview = WinID; // this page (XVData.XVPage.OCCUPANCY_STRUCTURE of another version)

            _pXVWrit.PutFocusPageID(pageForFocusAndInterview);
            _pXVData.PutPageVisitedInInterview(pageForFocusAndInterview, true);
            _pXVData.CurrentPage = pageForFocusAndInterview;
        }


        /// <summary>
        /// Walks one level of occupancies depth first and recurses into each occupancy's nested
        /// uses. One doc object per level is passed to GetFirst and as both arguments of each
        /// GetNext.
        /// </summary>
        public void LoadSecondaryOccupancies(XVSecondaryOccupanciesDoc secondaryOccupanciesDoc)
        {
            XVSecondaryOccupancyDoc secondaryOccDoc = new XVSecondaryOccupancyDoc();

            if (secondaryOccupanciesDoc.GetFirst(secondaryOccDoc))
            {
                do
                {
                    StructuralOptionsSection secondaryOccSection;

                    // An attached occupancy starts a new section and becomes the current target.
                    // Example: for the order A (attached), u1, B (attached), u2, u1 goes into A
                    // and u2 into B.
                    if (secondaryOccDoc.Attached)
                    {
                        secondaryOccSection = new StructuralOptionsSection();

                        secondaryOccSection.Initialize(secondaryOccDoc, _pXVData, _pXVWrit, _uiSectionSeen, _isCommercial);
                        _pCurrentStructure = secondaryOccSection;

                        _pCurrentStructure.AddUseType(secondaryOccDoc, _isCommercial);
                        _secondaryOccSections.Add(secondaryOccSection);

                        this.Controls.Add(secondaryOccSection);
                    }
                    else
                    {
                        // An unattached use takes its Unfinished flag from the current section's
                        // own occupancy doc when it has one; otherwise it takes the flag from the
                        // page data.
                        if (_pCurrentStructure.SecondaryOccDoc != null)
                            secondaryOccDoc.Unfinished = _pCurrentStructure.SecondaryOccDoc.Unfinished;
                        else
                            secondaryOccDoc.Unfinished = _pXVData.Unfinished;

                        _pCurrentStructure.AddUseType(secondaryOccDoc, _isCommercial);
                    }

                    // Recursion happens after this occupancy is handled, so nested uses are
                    // visited before the next sibling. _pCurrentStructure is not restored on
                    // return, so siblings after a nested attached occupancy are added to that
                    // nested section.
                    XVSecondaryOccupanciesDoc secondaryOccupanciesDoc2 = secondaryOccDoc.AdditionalOccupanciesUses;
                    LoadSecondaryOccupancies(secondaryOccupanciesDoc2);

                } while (secondaryOccupanciesDoc.GetNext(secondaryOccDoc, secondaryOccDoc));
            }
        }


		/// <summary>
		/// Nothing is cleared here; LoadData rebuilds the attached sections itself.
		/// </summary>
		public override void ClearData()
		{
		}
		
		/// <summary>
		/// Focus goes to the primary section when nothing is focused yet and the data is commercial
		/// or not HBC-dimensioned. Otherwise, if the data is commercial or HBC-dimensioned, the
		/// primary section is also focused, using the variant chosen below. Any remaining case
		/// falls to the first attached section, if there is one.
		/// </summary>
		public override void SetFocus()
		{
            if (_pXVWrit.FocusSection == null && _pStructuralOptionsSection != null)
            {
                if (_isCommercial || (!_isCommercial && _pXVData.DimensionedBy != "HBC"))
                {
                    _pStructuralOptionsSection.SetFocus();
                    return;
                }
            }

            Control lastFocusableControl = _pXVWrit.FocusSection;

            if (_pStructuralOptionsSection != null)
            {
                if (_isCommercial || (!_isCommercial && _pXVData.DimensionedBy == "HBC"))
                {
                    // This compares types, not instances, so a last focus in any
                    // StructuralOptionsSection, including an attached one, selects SetFocusControl
                    // on the primary section.
                    if (lastFocusableControl != null && lastFocusableControl.GetType() == _pStructuralOptionsSection.GetType())
                        _pStructuralOptionsSection.SetFocusControl();
                    else
                        _pStructuralOptionsSection.SetFocus();
                    return;
                }
            }

            int ctr = _secondaryOccSections.Count;

            if (ctr > 0)
            {
                StructuralOptionsSection structural = _secondaryOccSections[0];
                structural.SetFocus();
            }
		}

        /// <summary>
        /// Routes focus to the section that owns the occupancy, and the first match wins. A
        /// negative ID goes to the primary section unless the data is non-commercial and
        /// HBC-dimensioned. Next come the primary section's use items, then each attached section,
        /// matched by its own occupancy number or by any of its use items. Returns false when
        /// nothing matches.
        /// </summary>
        public bool SetFocus(int occupancyID, int controlID)
        {
            if (occupancyID < 0 && _pStructuralOptionsSection != null)
            {
                if (_isCommercial || (!_isCommercial &&
                    _pXVData.DimensionedBy != "HBC"))
                {
                    return _pStructuralOptionsSection.SetFocus(occupancyID, controlID);
                }
            }

            // Check the use types of the main structural occupancy to see if the controlID
            // belongs to one of those
            if (_pStructuralOptionsSection != null)
            {
                int			    ctr, i;
                UseTypeItem	uso;

                ctr = _pStructuralOptionsSection._useType.ItemCount;

                // The scan starts at item 1, so the primary section's item 0 is never matched
                // here.
                for (i= 1; i < ctr; ++i)
                {
                    uso = _pStructuralOptionsSection._useType.GetItem(i);
                    if(uso.SecondaryOccupancyDoc.Number == occupancyID)
                    {
                        return _pStructuralOptionsSection.SetFocus(occupancyID, controlID);
                    }
                }
            }
        
            for (int i=0; i < _secondaryOccSections.Count; ++i)
            {
                StructuralOptionsSection s = _secondaryOccSections[i];
                if (s.SecondaryOccDoc.Number == occupancyID)
                {
                    return s.SetFocus(occupancyID, controlID);
                }

                if (s._useType.ItemCount > 0)
                {
                    for (int j = 0; j < s._useType.ItemCount; ++j)
                    {
                        if (s._useType.GetItem(j).SecondaryOccupancyDoc.Number == occupancyID)
                        {
                            return s.SetFocus(occupancyID, controlID);
                        }
                    }                
                }
            }
            return false;
        }


        public bool SetFocus(int buildingId, bool buildingDimension, int useID, int controlID)
        {
            return false;
        }

		/// <summary>
		/// The primary section is saved, or has its use types cleared when HBC-dimensioned and
		/// non-commercial. Every attached section is saved regardless, and only then is the UI
		/// section marked as seen.
		/// </summary>
		public override void SaveData( bool clearPicklists )
		{
            if (_isCommercial || (!_isCommercial && _pXVData.DimensionedBy != "HBC"))
            {
                if (_pStructuralOptionsSection != null)
                    _pStructuralOptionsSection.SaveData(clearPicklists);
            }
            else
            {
                _pStructuralOptionsSection._useType.Clear();
            }


            int ctr = _secondaryOccSections.Count;

            for (int i = 0; i < ctr; ++i)
            {
                StructuralOptionsSection structural = _secondaryOccSections[i];
                structural.SaveData(clearPicklists);
            }

            _pXVData.PutUISectionSeen(_uiSectionSeen, true);
		}

		/// <summary>
		/// Combines the primary section's own errors, when it applies, with a walk of the whole
		/// occupancy tree that starts at building 0. The result is one error chain, or null when
		/// there are no errors.
		/// </summary>
		public override PageErrorInfo ValidatePage()
		{
            PageErrorInfo info = null;
            PageErrorInfo section = null;

            int pageID;

            if (_isCommercial)
                pageID = WinID; // this page (XVData.XVPage.OCCUPANCY_STRUCTURE of another version)
            else
                pageID = WinID; // this page (XVData.XVPage.OCCUPANCY_STRUCTURE of another version)

            if (_isCommercial || (!_isCommercial && _pXVData.DimensionedBy != "HBC"))
            {
                if (_pStructuralOptionsSection != null)
                    section = _pStructuralOptionsSection.ValidatePage(pageID);

                info = AddPageErrorInfo(info, section);
            }

            XVDoc xvDoc = _pXVData.NewXVDoc;
            XVSecondaryOccupanciesDoc secondaryOccDoc = xvDoc.SecondaryOccupancies;

            info = ValidateOccupancies(secondaryOccDoc, info, pageID, 0);

            return info;
		}

        /// <summary>
        /// buildingID is a by-value counter that each level increments for every attached occupancy
        /// and hands to its recursion. Increments made inside nested levels don't reach siblings.
        /// Example: A (attached) containing B (attached), followed by sibling C (attached), numbers
        /// them 1, 2 and 2.
        /// </summary>
        private PageErrorInfo ValidateOccupancies(XVSecondaryOccupanciesDoc occupanciesDoc, PageErrorInfo info, int pageID, int buildingID)
        {
            XVSecondaryOccupancyDoc return1 = new XVSecondaryOccupancyDoc();
            string buildingNameTemplate;

            if (occupanciesDoc.GetFirst(return1)) do
            {
                // There are many cases when the use type questions are simply not asked,
                // and we don't want to send back validation errors, even if the question
                // isn't answered.
                if (_isCommercial && !_pXVData.GetUnfinishedInteriorPartitionWallsApplies(return1))
                    continue;

                bool isUseTypeNoDimension = ((!_isCommercial) && return1.DimensionedBy == "HBC");

                if (isUseTypeNoDimension)
                    continue;

                // Check each question
                if (return1.Attached)
                    buildingID++;

                // Calculate the appropriate label for a couple of the messages
                if (buildingID > 0)
                    buildingNameTemplate = XVRS.ATTACHED_BUILDING_
                     + ' ' + buildingID + ':'
                     + _pXVWrit.GetDisplayPurposeDesc(return1.PurposeDesc) + ": ";
                else
                    buildingNameTemplate = XVRS.PRIMARY_BUILDING + ':'
                        + _pXVWrit.GetDisplayPurposeDesc(return1.PurposeDesc) + ": ";

                bool isAttachedUse = return1.Attached;

                PageErrorInfo	pageErrorInfo;
                string			errMsg;


                // Exterior wall finishes are checked only for attached occupancies that are not
                // unfinished, when the data is commercial or is agricultural with at least one
                // wall.
                if ((_pXVData.IsCommercial || (_pXVData.IsAgricultural && return1.NumberOfWalls > 0)) &&
                    !return1.Unfinished)
                {
                    //3.0 - Ext. Wall Finishes 
                    //This page is only valid for commercial use types OR agricultural attached uses
                    if (isAttachedUse && !_pXVData.ValidateQuestionSection(_pXVData.EWFSection, return1))
                    {
                        errMsg = buildingNameTemplate + XVData.ERROR_MESSAGE_EWF;
                        pageErrorInfo = new PageErrorInfo(pageID, return1.Number, _pXVData.EWFSection, errMsg);
                        info = AddPageErrorInfo(info, pageErrorInfo);
                    }
                }


                // Fire mitigation and water damage are checked only for commercial data, for
                // attached occupancies that are not unfinished.
                if (_pXVData.IsCommercial && !return1.Unfinished)
                {
                    //3.0 - Fire Mitigation systems 
                    //This page is only valid for commercial use types
                    if (isAttachedUse && !_pXVData.ValidateQuestionSection(_pXVData.FMSection, return1))
                    {
                        errMsg = buildingNameTemplate + XVData.ERROR_MESSAGE_FM;
                        pageErrorInfo = new PageErrorInfo(pageID, return1.Number, _pXVData.FMSection, errMsg);
                        info = AddPageErrorInfo(info, pageErrorInfo);
                    }

                    //3.0 - Water Damage
                    //This page is only valid for commercial use types
                    if (isAttachedUse && !_pXVData.ValidateQuestionSection(_pXVData.WDSection, return1))
                    {
                        errMsg = buildingNameTemplate + XVData.ERROR_MESSAGE_WD;
                        pageErrorInfo = new PageErrorInfo(pageID, return1.Number, _pXVData.WDSection, errMsg);
                        info = AddPageErrorInfo(info, pageErrorInfo);
                    }
                }

                // All Structural Options Sections
                if (isAttachedUse)
                {
                    // Roof orientation, roof frame and roof covering apply to attached occupancies
                    // dimensioned by "LW", "LWP" or an agricultural default, and are skipped when
                    // the occupancy is unfinished.
                    if (return1.DimensionedBy == "LW" || return1.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(return1.DimensionedBy))
                    {
                        if (!return1.Unfinished)
                        {
                            //3.0 - Roof Orientation
                            if (!_pXVData.ValidateQuestionSection(_pXVData.ROSection, return1))
                            {
                                errMsg = buildingNameTemplate + XVData.ERROR_MESSAGE_RO;
                                pageErrorInfo = new PageErrorInfo(pageID, return1.Number, _pXVData.ROSection, errMsg);
                                info = AddPageErrorInfo(info, pageErrorInfo);
                            }

                            //3.0 - Roof Frame System
                            if (!_pXVData.ValidateQuestionSection(_pXVData.RFSSection, return1))
                            {
                                errMsg = buildingNameTemplate + XVData.ERROR_MESSAGE_RFS;
                                pageErrorInfo = new PageErrorInfo(pageID, return1.Number, _pXVData.RFSSection, errMsg);
                                info = AddPageErrorInfo(info, pageErrorInfo);
                            }

                            //3.0 - Roof Covering Sections and type for all occupancy uses
                            if (!_pXVData.ValidateQuestionSection(_pXVData.RCSection, return1))
                            {
                                errMsg = buildingNameTemplate + XVData.ERROR_MESSAGE_RC;
                                pageErrorInfo = new PageErrorInfo(pageID, return1.Number, _pXVData.RCSection, errMsg);
                                info = AddPageErrorInfo(info, pageErrorInfo);
                            }
                        }
                    }

                    // Floor system is an attached use question
                    if (_pXVData.FloorSystemAppliesForSecondaryOccupancy(return1))
                    {
                        // The floor system question is validated only for attached occupancies
                        // where it applies and that are not unfinished.
                        if (!return1.Unfinished)
                        {
                            // System
                            if (!_pXVData.ValidateQuestionSection(_pXVData.FSSection, return1))
                            {
                                errMsg = buildingNameTemplate + XVData.ERROR_MESSAGE_FS;
                                pageErrorInfo = new PageErrorInfo(pageID, return1.Number, _pXVData.FSSection, errMsg);
                                info = AddPageErrorInfo(info, pageErrorInfo);
                            }
                        }
                    }
                }

                // Open Interior Partition Walls is a question on the unfinished dialogbox
                if (_isCommercial && _pXVData.GetUnfinishedInteriorPartitionWallsApplies(return1))
                {
                    // This check does not depend on Unfinished. For commercial data it runs for
                    // every occupancy that reaches this point, because commercial occupancies
                    // where the question doesn't apply were skipped at the top of the loop.
                    if (!_pXVData.ValidateQuestionSection(_pXVData.IWSSection, return1))
                    {
                        errMsg = buildingNameTemplate + XVData.ERROR_MESSAGE_IPWS;
                        pageErrorInfo = new PageErrorInfo(pageID, return1.Number, _pXVData.IWSSection, errMsg);
                        info = AddPageErrorInfo(info, pageErrorInfo);
                    }
                }

                // Nested uses are validated with the current building number, so their messages
                // name the enclosing attached building.
                XVSecondaryOccupanciesDoc return2 = return1.AdditionalOccupanciesUses;
                info = ValidateOccupancies(return2, info, pageID, buildingID);
            } while (occupanciesDoc.GetNext(return1, return1));

            return info;
        }

        /// <summary>
        /// The first non-null entry becomes the head of the chain, and later entries are appended
        /// to it with AddToList. A null section leaves info unchanged, so callers must assign the
        /// returned value back.
        /// </summary>
        private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
        {
            if (section != null)
            {
                if (info == null)
                    info = section;
                else
                    info.AddToList(section);
            }
            return info;
        }
	}
}
