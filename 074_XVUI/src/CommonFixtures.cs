/*
 * Builds and runs a WinForms page of picklist sections, one for the primary occupancy and one for
 * each secondary occupancy, including occupancies nested under other occupancies. On load, primary
 * values come from the shared Xpert answer tree, and secondary values come from each occupancy's
 * item-info documents. On save, the values go back to the same places. While loading or saving a
 * secondary occupancy, the code temporarily puts that occupancy's purpose, walls, profile and some
 * answer sections into the shared XVData, then restores the primary values. Section indexes are
 * assigned in load order, with the primary at index 0. Save, picklist-change handling and focus
 * all look sections up by those indexes, so LoadData must run first. Validation collects errors
 * into one PageErrorInfo chain, and a null result means no errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Ixrerio.Data.XVRes;
using Core.UI;
using Ixrerio.Data;
using Ixrerio.Busi.EDPL;
using Core.UI.Extended;
using Ixrerio.Data.XV;

namespace XV.UI
{
	/// <summary>
	/// The page is also an IFocusableControl, so validation errors can move focus to the offending
	/// picklist through the SetFocus overloads below.
	/// </summary>
	public class CommonFixtures : DynamicPage, IFocusableControl
	{
		
		#region Public Properties

		/// <summary>
		/// The trailing space keeps this label apart from the section description it is joined to
		/// in LoadPrimaryQuestions and LoadSecondaryQuestions.
		/// </summary>
		private static string FIXTURES_EQUIPMENT_PREFIX
		{
			get { return XVRS.FIXTURES___EQUIPMENTCOLON_ + " "; }
		}

		private static string STRUCTURAL_FEATURES_PREFIX
		{
			get { return XVRS.STRUCTURAL_FEATURESCOLON_ + " "; }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Both child sections are created and initialized once here, but they only join Controls
		/// during LoadData. The auxiliary section exists even on non-commercial pages, because
		/// ValidatePage calls it unconditionally.
		/// </summary>
		public CommonFixtures(XVData xvData, XVWriter xvWrit, bool isCommercial,
								int pageID, int uiSectionSeen,
								bool allowNegativeUserDefinedFeatures)
		{
			// Double-buffered user painting avoids flicker when LoadData tears down and rebuilds
			// every section.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.DoubleBuffer, true);

			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_firstTime = true;
			_type = pageID;
			_uiSectionSeen = uiSectionSeen;
			_isCommercial = isCommercial;
			_allowNegativeUserDefinedFeatures = allowNegativeUserDefinedFeatures;

			_pUserDefinedFeatureSection = new UserDefinedFeatureSection();
			_pUserDefinedFeatureSection.Initialize(_pXVData, _pXVWrit);

			_pAuxiliaryStructuresSection = new AuxiliaryStructuresSection();
			_pAuxiliaryStructuresSection.Initialize(_pXVData, _pXVWrit);
		}
		/// <summary>
		/// Rebuilds the whole page: it clears old sections, loads primary and then secondary
		/// questions, and adds the child sections. The auxiliary section is added only for
		/// commercial pages. It finally records the page as focused and visited. _onLoad is true
		/// throughout, so picklist events raised while the controls get their initial values do not
		/// mark anything as edited.
		/// </summary>
		public override void LoadData()
		{
			_onLoad = true;
			if (_pXVWrit.IsReadOnly)
				this.SetEnabled(false);
			else
				this.SetEnabled(true);

			// ClearAll runs before any section is added, so reloading the page never duplicates
			// sections and the primary section always ends up at PRIMARY_INDEX.
			ClearAll();
			SuspendLayout();
            _loading = true;

			LoadQuestions();
			Controls.Add(_pUserDefinedFeatureSection);
            // AllowNegative is set before the section's LoadData, so it applies to the values
            // loaded next.
            _pUserDefinedFeatureSection._userDefinedFeature.AllowNegative = _allowNegativeUserDefinedFeatures;
			_pUserDefinedFeatureSection.LoadData();
			if (_isCommercial)
			{
				// Visible is set only on the commercial path; on other paths visibility is left as
				// it was.
				Visible = true;
				Controls.Add(_pAuxiliaryStructuresSection);

				_pAuxiliaryStructuresSection.LoadData();
			}
			
			FinalizeLoad();
			ResumeLayout(true);
			_loading = false;
			// After the first load, _firstTime stays false, so every later load shows error icons
			// (see LoadQuestionsForPrimary).
			if (_firstTime)
			{
				_firstTime = false;
			}
			// This bookkeeping runs after layout resumes; it marks the page focused, visited and
			// its UI section seen, and makes it the current page.
			_pXVWrit.PutFocusPageID(WinID);
			_pXVData.PutPageVisitedInInterview(WinID, true);
			_pXVData.PutUISectionSeen(_uiSectionSeen, true);
			_pXVData.CurrentPage = WinID;
			// _onLoad is reset last, so only user edits made after loading finishes reach
			// HandlePicklistChanged.
			_onLoad = false;
		}

		public override void ClearData()
		{
		}

		/// <summary>
		/// Focuses the first item of the first picklist in the primary section. It falls back to
		/// the user-defined section only when no sections were added at all. If the primary section
		/// has no picklists or no items, nothing gets focus.
		/// </summary>
		public override void SetFocus()
		{
			List<DynamicSection> dynSections = GetAddedSections();

			if (dynSections.Count > 0)
			{
				DynamicSection section = dynSections[PRIMARY_INDEX];
				List<Picklist> picklists = section.PickLists;
				if (picklists.Count > 0)
				{
					Picklist picklist = picklists[0];
					List<PicklistItem> items = picklist._picklistItemList;
					if (items.Count > 0)
					{
						items[0].Focus();
					}
				}
        }
			else
			{
				_pUserDefinedFeatureSection.Focus();
			}
			}

		/// <summary>
		/// The saves run before the controls are touched: picklist answers first, then balconies,
		/// then the user-defined section, then the auxiliary section on commercial pages. When
		/// clearPicklists is true, the child sections are removed from Controls afterwards, so the
		/// next LoadData can add them again.
		/// </summary>
		public override void SaveData(bool clearPicklists)
		{
			SaveDataForPickLists(clearPicklists);
			SaveDataForBalconies(clearPicklists);
			_pUserDefinedFeatureSection.SaveData(clearPicklists);
			if (_isCommercial)
			{
				_pAuxiliaryStructuresSection.SaveData(clearPicklists);
			}

			SuspendLayout();
			if (clearPicklists)
			{
				Controls.Remove(_pUserDefinedFeatureSection);
				if (_isCommercial)
				{
					Controls.Remove(_pAuxiliaryStructuresSection);
				}
			}
			ResumeLayout(true);

		}

		/// <summary>
		/// Runs checks in a fixed order: primary HA/AC or HC checks, then the primary "GL" FE
		/// check, then every secondary occupancy, then the auxiliary section. Each failure is
		/// appended to the chain returned by AddPageErrorInfo.
		/// </summary>
		public override PageErrorInfo ValidatePage()
		{
			PageErrorInfo retVal = null;
			// All primary checks read from this shared Xpert answer tree, not from the picklists,
			// so they see values as of the last SaveData.
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;

			int hSection = _pXVData.HASection;
			int aSection = _pXVData.ACSection;
			int hcSection = _pXVData.HCSection;
			
			string prefix = _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc);
			string primaryPrefix = XVRS.PRIMARY_BUILDINGCOLON;
			// For a display description D this yields the primary label followed by "D: ". Every
			// primary error message is this prefix plus a resource message.
			primaryPrefix = string.Format("{0}{1}: ", primaryPrefix, prefix);

			// Non-commercial and commercial pages take different branches. A page gets the HA/AC
			// checks only when heating applies to its purpose, and the HC check only when
			// combination applies.
			if (!_isCommercial && _pXVData.HeatingApplies(_pXVData.PurposeOrUse, _pXVWrit.GetEDPL().PL))
			{
				if (!_pXVData.ValidateSection(xpertVars, hSection, _pXVData.GetQuestionSectionTag(hSection), false, true))
				{
					string protest = primaryPrefix + XVRS.HEATING_SYSTEMS_GREATER_THAN_100PERCENT;
					// The -1 occupancy ID marks a primary error; SetFocus(int, int) treats any
					// negative ID as the primary section.
					retVal = AddPageErrorInfo(retVal, new PageErrorInfo(WinID, -1, hSection, protest));
				}

				if (!_pXVData.ValidateSection(xpertVars, aSection, _pXVData.GetQuestionSectionTag(aSection), false, true))
				{
					string protest = primaryPrefix + XVRS.AIR_CONDITIONING_SYSTEMS_GREATER_THAN_100PERCENT;
					retVal = AddPageErrorInfo(retVal, new PageErrorInfo(WinID, -1, aSection, protest));
				}
			}
			else if (_isCommercial && _pXVData.CombinationApplies(_pXVData.PurposeOrUse, _pXVWrit.GetEDPL().PL))
			{
				ABPairSet setFilter = new ABPairSet();
				XVData.CreateSectionFilter(setFilter, _pXVData.GetQuestionSectionTag(hcSection));

				Questions questions = _pXVData.GetQuestions(hcSection);

				double total = 0.0;

				// Sums every HC question's stored answer; tags with no stored answer add nothing.
				// For example, answers 0 and 0 give a total of 0.0, which is reported as an error;
				// any positive answer clears it.
				for (int i = 0, iMax = questions.Count; i < iMax; i++)
				{
					string tag = questions[i].Tag;
					ABPair pair = new ABPair(tag, 0);

					if (xpertVars.GetAnswer(setFilter, pair))
					{
						double value = pair.Answer.GetDouble();
						total += value;
					}
				}
				
				if (total == 0.0)
				{
					string protest = primaryPrefix + XVRS.COMBINATION_HEATING_AND_AIR_CONDITIONING_VALUES_EQUAL_ZERO;
					retVal = AddPageErrorInfo(retVal, new PageErrorInfo(WinID, -1, hcSection, protest));
				}
			}
			
			
		    if (!_isCommercial)
		    {
				// The FE check runs only for the "GL" purpose and only when the TC section's "ES"
				// value is above zero.
				if ((_pXVData.PurposeOrUse == "GL") && _pXVData.GetValueForQuestionSectionAndExpression(_pXVData.GetQuestionSectionTag(_pXVData.TCSection), "ES") > 0)
				{
					
					int fixEquipSection = _pXVData.FESection;
					ABPairSet feSectionFilter = new ABPairSet();
					XVData.CreateSectionFilter(feSectionFilter, _pXVData.GetQuestionSectionTag(fixEquipSection));

					Questions feQuestions = _pXVData.GetQuestions(fixEquipSection);

					double total = 0.0;
					// Same summing pattern as the HC check, but over the FE section; a total of
					// exactly 0 means no fixture or equipment was entered.
					for (int i = 0, iMax = feQuestions.Count; i < iMax; i++)
					{
						string tag = feQuestions[i].Tag;
						ABPair pair = new ABPair(tag, 0);

						if (xpertVars.GetAnswer(feSectionFilter, pair))
						{
							double value = pair.Answer.GetDouble();
							total += value;
						}
					}

					if (total == 0)
					{
						string error = primaryPrefix + XVRS.AT_LEAST_ONE_FIXTURE_OR_PIECE_OF_EQUIPMENT_MUST_BE_SELECTED_FOR_GRAIN_LEG_ELEVATOR;
						retVal = AddPageErrorInfo(retVal, new PageErrorInfo(WinID, -1, fixEquipSection, error));
					}
				}
			}

			XVDoc doc = _pXVData.NewXVDoc;
			XVSecondaryOccupanciesDoc occupanciesDoc = doc.SecondaryOccupancies;

			// Reset before the recursive walk, because ValidateOccupancies increments this counter
			// across all nested levels to number attached buildings.
			_buildingNumber = 0;

			retVal = ValidateOccupancies(occupanciesDoc, retVal);

			// The auxiliary section is validated on residential pages too; a null result adds
			// nothing.
			PageErrorInfo addlStructFeat = _pAuxiliaryStructuresSection.ValidatePage(WinID);
			retVal = AddPageErrorInfo(retVal, addlStructFeat);


			return retVal;
		}

		/// <summary>
		/// Walks one occupancy list and, after each occupancy, recurses into its
		/// AdditionalOccupanciesUses with the same info chain. Every nested occupancy is therefore
		/// checked depth-first. The error chain is threaded through and returned.
		/// </summary>
		private PageErrorInfo ValidateOccupancies(XVSecondaryOccupanciesDoc occupanciesDoc, PageErrorInfo info)
		{
			XVSecondaryOccupancyDoc occupancyDoc = new XVSecondaryOccupancyDoc();

			if (occupanciesDoc.GetFirst(occupancyDoc))
			{
				string attachedPrefix = XVRS.ATTACHED_BUILDING_;
				string primaryPrefix = XVRS.PRIMARY_BUILDINGCOLON;

				do
				{
					//Build the occupancy message prefix.
					string prefix;
					string temp;

					// An attached occupancy increments the counter and gets a numbered prefix. For
					// example, the first attached occupancy becomes 1 and the second becomes 2. A
					// non-attached occupancy seen before any attached one gets the primary label.
					// One seen after an attached one reuses the current number without
					// incrementing it.
					if (occupancyDoc.Attached)
					{
						_buildingNumber++;
						temp = attachedPrefix;
						prefix = string.Format("{0}{1}: {2}: ", temp,
								_buildingNumber, _pXVWrit.GetDisplayPurposeDesc(occupancyDoc.PurposeDesc));
					}
					else if (_buildingNumber == 0)
					{
						temp = primaryPrefix;
						prefix = string.Format("{0}{1}: ",
							temp, _pXVWrit.GetDisplayPurposeDesc(occupancyDoc.PurposeDesc));
					}
					else
					{
						temp = attachedPrefix;
						prefix = string.Format("{0} {1}: {2}: ", temp,
											_buildingNumber, _pXVWrit.GetDisplayPurposeDesc(occupancyDoc.PurposeDesc));
					}

					// The occupancy's own Number is passed as the error's occupancy ID, not the
					// display counter used in the prefix.
					int buildingNum = occupancyDoc.Number;

					if (!_isCommercial && _pXVData.HeatingApplies(occupancyDoc.PurposeTag, _pXVWrit.GetEDPL().PL))
					{
						//Check heating for Res occupancy that have heating system
						XVQuestionSectionItemsInfoDoc HAItemsInfo = occupancyDoc.HAItemsInfo;
						int heatingSection = _pXVData.HASection;
						List<String> heatingArray = _pXVData.GetCountTagsArray(heatingSection);
						// The check is strictly greater than 100.0, so a total of exactly 100
						// percent passes; the AC check below works the same way.
						if (HAItemsInfo.GetSectionTotalPercent(heatingArray) > 100.0)
						{
							string protest = prefix + XVRS.HEATING_SYSTEMS_GREATER_THAN_100PERCENT;
							info = AddPageErrorInfo(info, new PageErrorInfo(WinID, buildingNum, _pXVData.HASection, protest));
						}

						//Check A/C for Res occupancy
						XVQuestionSectionItemsInfoDoc ACItemsInfo = occupancyDoc.ACItemsInfo;
						int acSection = _pXVData.ACSection;
						List<String> acArray = _pXVData.GetCountTagsArray(acSection);
						if (ACItemsInfo.GetSectionTotalPercent(acArray) > 100.0)
						{
							string protest = prefix + XVRS.AIR_CONDITIONING_SYSTEMS_GREATER_THAN_100PERCENT;
							info = AddPageErrorInfo(info, new PageErrorInfo(WinID, buildingNum, _pXVData.ACSection, protest));
						}
					}
					else if (_isCommercial && _pXVData.CombinationApplies(occupancyDoc, _pXVWrit.GetEDPL().PL))
					{
						// Check combination heating and air conditioning producing zero
						XVQuestionSectionItemsInfoDoc HCItemsInfo = occupancyDoc.HCItemsInfo;

						List<String> hcArray = new List<string>();

						// Commercial occupancies for which combination applies are flagged when
						// the HC items total exactly 0.0.
						if (HCItemsInfo.GetSectionTotalPercent(hcArray) == 0.0)
						{
							string protest = prefix + XVRS.COMBINATION_HEATING_AND_AIR_CONDITIONING_VALUES_EQUAL_ZERO;
							info = AddPageErrorInfo(info, new PageErrorInfo(WinID, buildingNum, _pXVData.HCSection, protest));
						}

					}

 					//Check seed and fix equipment for Ag structure units 
					if(!_isCommercial &&
					  (occupancyDoc.PurposeTag == "GL") && (occupancyDoc.SupportingWallsItemsInfo.GetSectionItemPercent("ES") > 0.0))
					{
						XVQuestionSectionItemsInfoDoc FEItemsInfo = occupancyDoc.FEItemsInfo;
						int fixEquipSection = _pXVData.FESection;
						List<String> fixEquipArray = _pXVData.GetCountTagsArray(fixEquipSection);
						if (FEItemsInfo.GetSectionTotalPercent(fixEquipArray) == 0.0)
						{
							string protest = prefix + XVRS.AT_LEAST_ONE_FIXTURE_OR_PIECE_OF_EQUIPMENT_MUST_BE_SELECTED_FOR_GRAIN_LEG_ELEVATOR;
							info = AddPageErrorInfo(info, new PageErrorInfo(WinID, buildingNum, _pXVData.FESection, protest));
						}
					}

					XVSecondaryOccupanciesDoc additionalOccupanciesDoc = occupancyDoc.AdditionalOccupanciesUses;
					info = ValidateOccupancies(additionalOccupanciesDoc, info);
				} while (occupanciesDoc.GetNext(occupancyDoc, occupancyDoc));
			}

			return info;
		}

		/// <summary>
		/// This method checks to see if the section passed in is NOT null, if it is not null,
		/// it determines if info is null and there for sets the info to section. If info was not 
		/// null then it adds the section to the info's list and returns the list. If section was 
		/// null then it just returns the current info.
		/// 
		/// </summary>
		/// <param name="info">The info object to add the section to.</param>
		/// <param name="section">The section to add.</param>
		/// <returns>The info object with the section added.</returns>
		private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
		{
			// A null section leaves the chain unchanged. Errors are appended to the first non-null
			// error in the order they are found, so the head of the chain is always the earliest
			// failure.
			if (section != null)
			{
				if (info == null)
				{
					info = section;
				}
				else
				{
					info.AddToList(section);
				}
			}
			return info;
		}


		/// <summary>
		/// Events raised while LoadData fills the picklists are ignored, so loading alone never
		/// flags a section as edited or the document as changed.
		/// </summary>
		public override void _pklst_PicklistChanged(int sectionIndex, int questionSection, string tag)
		{
			if (!_onLoad)
			{
				HandlePicklistChanged(sectionIndex, questionSection, tag);
			}
		}

		/// <summary>
		/// The primary section (index 0) records the edit in XVData for both the question section
		/// and the tag. Higher indexes flag the matching occupancy document instead. Any index
		/// still marks the writer as changed.
		/// </summary>
		private void HandlePicklistChanged(int sectionIndex, int questionSection, string tag)
		{
			if (sectionIndex == PRIMARY_INDEX)
			{
				_pXVData.PutQuestionSectionEdited(questionSection, true);
				_pXVData.PutTagEditedForQuestionSection(questionSection, tag, true);
			}
			else if (sectionIndex > PRIMARY_INDEX)
			{
				XVDoc doc = _pXVData.NewXVDoc;
				XVSecondaryOccupanciesDoc occupanciesDoc = doc.SecondaryOccupancies;

				HandlePicklistChanged(occupanciesDoc, sectionIndex, questionSection);
			}

			this._pXVWrit.SetChanged(true);
		}

		/// <summary>
		/// Looks up the occupancy at this list level with GetByNth. If it is not found there, it
		/// tries each occupancy's nested list with the same index. Only the question sections
		/// listed below set an Edited flag; any other section sets nothing.
		/// </summary>
		private void HandlePicklistChanged(XVSecondaryOccupanciesDoc secondaryOccupancies, int sectionIndex, int questionSection)
		{
			XVSecondaryOccupancyDoc occupancyDoc = new XVSecondaryOccupancyDoc();
			if (secondaryOccupancies.GetByNth(sectionIndex, occupancyDoc))
			{
				if (questionSection == _pXVData.CSFSection)
				{
					occupancyDoc.CSFEdited = true;
				}
				else if (questionSection == _pXVData.STFSection)
				{
					occupancyDoc.STFEdited = true;
				}
				else if (questionSection == _pXVData.FESection)
				{
					occupancyDoc.FEEdited = true;
				}
				else if (questionSection == _pXVData.HASection)
				{
					occupancyDoc.HAEdited = true;
				}
				else if (questionSection == _pXVData.ACSection)
				{
					occupancyDoc.ACEdited = true;
				}
				else if (questionSection == _pXVData.HCSection)
				{
					occupancyDoc.HCEdited = true;
				}
				else if (questionSection == _pXVData.FPSection)
				{
					occupancyDoc.FPEdited = true;
				}
			}
			else if (secondaryOccupancies.GetFirst(occupancyDoc))
			{
				do
				{
					XVSecondaryOccupanciesDoc occupanciesDoc = occupancyDoc.AdditionalOccupanciesUses;
					HandlePicklistChanged(occupanciesDoc, sectionIndex, questionSection);
				} while (secondaryOccupancies.GetNext(occupancyDoc, occupancyDoc));
			}
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// The primary section must be added first so it lands at PRIMARY_INDEX; secondary sections
		/// then take indexes 1, 2 and so on.
		/// </summary>
		private void LoadQuestions()
		{
			//Load for the primary occupancy, first . . .
			LoadQuestionsForPrimary();

			//Load for the secondary occupancies . . .
			LoadQuestionsForSecondary();
		}

		/// <summary>
		/// Refreshes the section's question list from the item hierarchy for the current purpose.
		/// It reads each question's stored answer through a filter on the section tag and adds one
		/// picklist item per question. tagMod is passed by reference and is not used afterwards.
		/// </summary>
		private void LoadPrimaryQuestions(int questionSection, string header,
										string featureType, bool percent,
										bool allowUnder100, bool showErrorIcons,
										bool requiresNewPicklist, bool allowPast100, bool requiresLabel, bool allowZero)
		{
			string tagMod = _pXVData.GetQuestionSectionTag(questionSection);
			_pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref tagMod);

			Questions questions = _pXVData.GetQuestions(questionSection, true);

			//Get a reference to the Xpert tree . . .
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();
			int count = questions.Count;

			XVData.CreateSectionFilter(filter, _pXVData.GetQuestionSectionTag(questionSection));

			// The descriptions are translated for display only; the untranslated question texts
			// are what SaveDataForPickLists stores for secondary occupancies.
			for (int i = 0; i < count; i++)
			{
				Question question = questions[i];
				string tag = question.Tag;

				//Sorry, this doesn't follow the standard . . .
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(question.Desc, _pXVData.ProfileCode);
				string keyDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(question.Group, _pXVData.ProfileCode);
				string orderDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(question.Section, _pXVData.ProfileCode);
				//Done with translations . . .

				string type = question.Type;
				PicklistItemType itemType = PicklistItemType.Default;
				
				// Any type string other than COUNT, PERCENT or SQFT leaves the item type as
				// Default.
				if (type == "COUNT")
				{
					itemType = PicklistItemType.Count;
				}
				else if (type == "PERCENT")
				{
					itemType = PicklistItemType.Percent;
				}
				else if (type == "SQFT")
				{
					itemType = PicklistItemType.SquareFootage;
				}

				int limit = question.Limit;
				int increment = question.Increment;

				ABPair pair = new ABPair(tag, 0);

				// GetAnswer's result is ignored, so the pair's value is used whether or not a
				// stored answer was found.
				xpertVars.GetAnswer(filter, pair);

				double value = pair.Answer.GetDouble();
				// The feature label is joined to the section description. For example,
				// STRUCTURAL_FEATURES_PREFIX plus a section description gives a label and colon
				// followed by that description.
				string prefix = featureType + orderDesc;
				AddQuestion(PRIMARY_INDEX, header, questionSection, prefix, keyDesc, tag, desc, value,
							limit, itemType, percent, allowUnder100, showErrorIcons, requiresNewPicklist,
							allowPast100, increment, requiresLabel, allowZero);

				// Only the first question of the section is added with the caller's
				// requiresNewPicklist value; every later one gets false.
				if (requiresNewPicklist)
				{
					requiresNewPicklist = false;
				}
			}
		}

		/// <summary>
		/// Each balcony saves with its own position in the added-sections list, which is the same
		/// index it was loaded with.
		/// </summary>
		private void SaveDataForBalconies(bool clearPicklists)
		{
			List<DynamicSection> dynSections = GetAddedSections();
			int count = dynSections.Count;

			for (int index = 0; index < count; index++)
			{
				DynamicSection section = dynSections[index];
				BalconySection balconySection = section.Balcony;

				if (balconySection != null)
				{
					balconySection.SaveData(clearPicklists, index);
				}
			}
		}

		/// <summary>
		/// The primary section is saved in two passes: every question in each of its question
		/// sections is first set to 0 in the answer tree, then the picklist answers are written
		/// over them. Without the first pass, an item dropped from a picklist would keep its old
		/// value. picklists[i] must belong to QuestionSections[i].
		/// </summary>
		private void SaveDataForPickLists(bool clearPicklists)
		{
			List<DynamicSection> dynSections = GetAddedSections();

			// Primary occupancy - first . . .
			if (dynSections.Count > 0)
			{
				DynamicSection section = dynSections[PRIMARY_INDEX];
				List<Picklist> picklists = section.PickLists;
				List<int> qSections = section.QuestionSections;

				//Clear the sections of their values first, to handle recurring picklist(s)
				//problem.
				for (int i = 0; i < qSections.Count; i++)
				{
					ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
					ABPairSet setFilter = new ABPairSet();
					int tempQSection = qSections[i];

					XVData.CreateSectionFilter(setFilter, _pXVData.GetQuestionSectionTag(tempQSection));

					Questions questions = _pXVData.GetQuestions(tempQSection);

					//For each question found, save a ZERO (0) value . . .
					for (int j = 0, jMax = questions.Count; j < jMax; j++)
					{
						string tag = questions[j].Tag;
						ABPair pair = new ABPair(tag, 0);

						xpertVars.SaveAnswer(setFilter, pair);
					}

				}

				for (int i = 0; i < qSections.Count; i++)
				{
					ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
					ABPairSet setFilter = new ABPairSet();
					int tempQSection = qSections[i];

					XVData.CreateSectionFilter(setFilter, _pXVData.GetQuestionSectionTag(tempQSection));

					Picklist picklist = picklists[i];
					List<PickListAnswer> picklistAnswers = picklist.GetAnswers();

					for (int j = 0; j < picklistAnswers.Count; j++)
					{
						PickListAnswer picklistAnswer = picklistAnswers[j];

						string tag = picklistAnswer.Tag;
						int answer = picklistAnswer.Answer;

						ABPair pair = new ABPair(tag, answer);

						xpertVars.SaveAnswer(setFilter, pair);
					}
					
					if (clearPicklists)
					{
						picklist.ClearPicklist();
					}
				}
			}
			
			// . . . Now for the secondary occupancies.

			int count = dynSections.Count;

			// Starts at 1 because index 0 is the primary section saved above; each later index is
			// resolved to its occupancy document by GetByNth.
			for (int index = 1; index < count; index++)
			{
				// The primary purpose is captured so the recursive save can restore it after
				// temporarily switching to each occupancy's purpose.
				string primaryPurpose = _pXVData.PurposeOrUse;
				DynamicSection section = dynSections[index];

				List<Picklist> picklists = section.PickLists;
				List<int> questionSections = section.QuestionSections;

				XVDoc doc = _pXVData.NewXVDoc;
				XVSecondaryOccupanciesDoc occupanciesDoc = doc.SecondaryOccupancies;

				SaveDataForPickLists(occupanciesDoc, index, questionSections, picklists, primaryPurpose, clearPicklists);
			}
		}

		/// <summary>
		/// When the occupancy is found at this level, its purpose is made current while question
		/// descriptions are looked up. Each listed section's items are removed and rebuilt from the
		/// picklist answers. The primary purpose is then restored. Otherwise the search recurses
		/// into each occupancy's nested list with the same index.
		/// </summary>
		private void SaveDataForPickLists(XVSecondaryOccupanciesDoc secondaryOccupancies,
			int sectionIndex, List<int> questionSections, List<Picklist> sectionPickLists,
			string primaryPurpose, bool clearPicklists)
		{

			XVSecondaryOccupancyDoc occupancyDoc = new XVSecondaryOccupancyDoc();
			if (secondaryOccupancies.GetByNth(sectionIndex, occupancyDoc))
			{
				//Set our purpose so we can get our new descriptions correctly . . .
				string purpose = occupancyDoc.PurposeTag;
				// The purpose must be switched before
				// FillQuestionsForQuestionSectionFromItemHierarchy below, so the question list
				// matches this occupancy rather than the primary.
				_pXVData.PutPurposeOrUse(purpose, false);

				//Remove the items prior to adding them . . .
				for (int count = 0; count < questionSections.Count; count++)
				{
					int tempQSection = questionSections[count];

					if (tempQSection == _pXVData.CSFSection)
					{
						XVCSFItemsInfoDoc csfInfo = occupancyDoc.CSFItemsInfo;
						csfInfo.RemoveAll(); 
					}
					else if (tempQSection == _pXVData.STFSection)
					{
						XVSTFItemsInfoDoc stfInfo = occupancyDoc.STFItemsInfo;
						stfInfo.RemoveAll(); 
					}
					else if (tempQSection == _pXVData.FESection)
					{
						XVFEItemsInfoDoc feInfo = occupancyDoc.FEItemsInfo;
						feInfo.RemoveAll(); 
					}
					else if (tempQSection == _pXVData.HASection)
					{
						XVHAItemsInfoDoc haInfo = occupancyDoc.HAItemsInfo;
						haInfo.RemoveAll(); 
					}
					else if (tempQSection == _pXVData.ACSection)
					{
						XVACItemsInfoDoc acInfo = occupancyDoc.ACItemsInfo;
						acInfo.RemoveAll(); 
					}
					else if (tempQSection == _pXVData.FPSection)
					{
						XVFPItemsInfoDoc fpInfo = occupancyDoc.FPItemsInfo;
						fpInfo.RemoveAll(); 
					}
					else if (tempQSection == _pXVData.HCSection)
					{
						XVHCItemsInfoDoc hcInfo = occupancyDoc.HCItemsInfo;
						hcInfo.RemoveAll(); 
					}
				}

				//Now load them into memory . . .

				XVCSFItemsInfoDoc csfItemsInfo = occupancyDoc.CSFItemsInfo;
				XVSTFItemsInfoDoc stfItemsInfo = occupancyDoc.STFItemsInfo;
				XVFEItemsInfoDoc feItemsInfo = occupancyDoc.FEItemsInfo;
				XVHAItemsInfoDoc haItemsInfo = occupancyDoc.HAItemsInfo;
				XVACItemsInfoDoc acItemsInfo = occupancyDoc.ACItemsInfo;
				XVFPItemsInfoDoc fpItemsInfo = occupancyDoc.FPItemsInfo;
				XVHCItemsInfoDoc hcItemsInfo = occupancyDoc.HCItemsInfo;
			
				for (int count = 0; count < questionSections.Count; count++)
				{
					int tempQSection = questionSections[count];
					string tagMod = _pXVData.GetQuestionSectionTag(tempQSection);

					_pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref tagMod);

					Questions questions = _pXVData.GetQuestions(tempQSection, true);
					int count2 = questions.Count;
					Picklist pickList = sectionPickLists[count];

					List<PickListAnswer> pickListAnswers = pickList.GetAnswers();

					// Each answer becomes one item document whose Percent is the picklist answer,
					// whatever the item type.
					for (int j = 0; j < pickListAnswers.Count; j++)
					{
						string desc = "";
						string keyDesc = "";
						string orderDesc = "";
						string reportDesc = "";

						PickListAnswer pickListAnswer = pickListAnswers[j];
						string tag = pickListAnswer.Tag;
						int percent = pickListAnswer.Answer;
						string itemType = pickListAnswer.ItemType;

						// Scans every question for a matching tag; a later match overwrites an
						// earlier one, and an answer with no match is stored with empty
						// descriptions.
						for (int k = 0; k < count2; k++)
						{
							string tag2 = questions[k].Tag;
							if (tag2 == tag)
							{
								desc = questions[k].Desc;
								keyDesc = questions[k].Group;
								orderDesc = questions[k].Section;
								reportDesc = questions[k].ReportDesc;
							}
						}

						//Create new items to add . . .
						if (tempQSection == _pXVData.CSFSection)
						{
							XVCSFItemInfoDoc csfItemInfo = new XVCSFItemInfoDoc();

							csfItemInfo.Desc = desc;
							csfItemInfo.Group = keyDesc;
							csfItemInfo.Percent = percent;
							csfItemInfo.Tag = tag;
							csfItemInfo.Section = orderDesc;
							csfItemInfo.ReportDesc = reportDesc;
							csfItemInfo.ItemType = itemType;

							csfItemsInfo.Add(csfItemInfo);
						}
						else if (tempQSection == _pXVData.STFSection)
						{
							XVSTFItemInfoDoc stfItemInfo = new XVSTFItemInfoDoc();

							stfItemInfo.Desc = desc;
							stfItemInfo.Group = keyDesc;
							stfItemInfo.Percent = percent;
							stfItemInfo.Tag = tag;
							stfItemInfo.Section = orderDesc;
							stfItemInfo.ReportDesc = reportDesc;
							stfItemInfo.ItemType = itemType;

							stfItemsInfo.Add(stfItemInfo);
						}
						else if (tempQSection == _pXVData.FESection)
						{
							XVFEItemInfoDoc feItemInfo = new XVFEItemInfoDoc();

							feItemInfo.Desc = desc;
							feItemInfo.Group = keyDesc;
							feItemInfo.Percent = percent;
							feItemInfo.Tag = tag;
							feItemInfo.Section = orderDesc;
							feItemInfo.ReportDesc = reportDesc;
							feItemInfo.ItemType = itemType;

							feItemsInfo.Add(feItemInfo);
						}
						else if (tempQSection == _pXVData.HASection)
						{
							XVHAItemInfoDoc haItemInfo = new XVHAItemInfoDoc();

							haItemInfo.Desc = desc;
							haItemInfo.Group = keyDesc;
							haItemInfo.Percent = percent;
							haItemInfo.Tag = tag;
							haItemInfo.Section = orderDesc;
							haItemInfo.ReportDesc = reportDesc;
							haItemInfo.ItemType = itemType;

							haItemsInfo.Add(haItemInfo);
						}
						else if (tempQSection == _pXVData.ACSection)
						{
							XVACItemInfoDoc acItemInfo = new XVACItemInfoDoc();

							acItemInfo.Desc = desc;
							acItemInfo.Group = keyDesc;
							acItemInfo.Percent = percent;
							acItemInfo.Tag = tag;
							acItemInfo.Section = orderDesc;
							acItemInfo.ReportDesc = reportDesc;
							acItemInfo.ItemType = itemType;

							acItemsInfo.Add(acItemInfo);
						}
						else if (tempQSection == _pXVData.FPSection)
						{
							XVFPItemInfoDoc fpItemInfo = new XVFPItemInfoDoc();

							fpItemInfo.Desc = desc;
							fpItemInfo.Group = keyDesc;
							fpItemInfo.Percent = percent;
							fpItemInfo.Tag = tag;
							fpItemInfo.Section = orderDesc;
							fpItemInfo.ReportDesc = reportDesc;
							fpItemInfo.ItemType = itemType;

							fpItemsInfo.Add(fpItemInfo);
						}
						else if (tempQSection == _pXVData.HCSection)
						{
							XVHCItemInfoDoc hcItemInfo = new XVHCItemInfoDoc();

							hcItemInfo.Desc = desc;
							hcItemInfo.Group = keyDesc;
							hcItemInfo.Percent = percent;
							hcItemInfo.Tag = tag;
							hcItemInfo.Section = orderDesc;
							hcItemInfo.ReportDesc = reportDesc;
							hcItemInfo.ItemType = itemType;

							hcItemsInfo.Add(hcItemInfo);
						}
					}
					
					//Clear the picklist if something will be calling the page again.
					if (clearPicklists)
					{
						pickList.ClearPicklist();
					}
				}

				// . . . done it, set it back and finish . . .
				_pXVData.PutPurposeOrUse(primaryPurpose, false);

			}
			else if (secondaryOccupancies.GetFirst(occupancyDoc))
			{
				do
				{
					XVSecondaryOccupanciesDoc occupanciesDoc = occupancyDoc.AdditionalOccupanciesUses;
					SaveDataForPickLists(occupanciesDoc, sectionIndex, questionSections, sectionPickLists, primaryPurpose,
						clearPicklists);
				} while (secondaryOccupancies.GetNext(occupancyDoc, occupancyDoc));
			}
		}

		/// <summary>
		/// Works like LoadPrimaryQuestions, except that each value comes from the occupancy's item
		/// document via GetSectionItemPercent instead of the shared answer tree.
		/// </summary>
		private void LoadSecondaryQuestions(int sectionIndex, int questionSection,
										XVQuestionSectionItemsInfoDoc items, string header,
										string featureType, bool percent,
										bool allowUnder100, bool showErrorIcons,
										bool requiresNewPicklist, bool allowPast100, bool requiresLabel, bool allowZero)
		{
			string tagMod = _pXVData.GetQuestionSectionTag(questionSection);
			_pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref tagMod);
			Questions questions = _pXVData.GetQuestions(questionSection, true);
			for (int i = 0, iMax = questions.Count; i < iMax; i++)
			{
				string tag = questions[i].Tag;

				//Sorry, this doesn't follow the standard . . .
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);
				string keyDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Group, _pXVData.ProfileCode);
				string orderDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Section, _pXVData.ProfileCode);
				//Done with translations . . .
				
				string type = questions[i].Type;
				PicklistItemType itemType = PicklistItemType.Default;
				if (type == "COUNT")
				{
					itemType = PicklistItemType.Count;
				}
				else if (type == "PERCENT")
				{
					itemType = PicklistItemType.Percent;
				}
				else if (type == "SQFT")
				{
					itemType = PicklistItemType.SquareFootage;
				}

				int limit = questions[i].Limit;
				int increment = questions[i].Increment;

				double value = items.GetSectionItemPercent(tag);
				string prefix = featureType + orderDesc;

				AddQuestion(sectionIndex, header, questionSection, prefix, keyDesc, tag, desc, value,
							limit, itemType, percent, allowUnder100, showErrorIcons, requiresNewPicklist,
							allowPast100, increment, requiresLabel, allowZero);

				// As with the primary, only the first question of the section is added with the
				// caller's requiresNewPicklist value.
				if (requiresNewPicklist)
				{
					requiresNewPicklist = false;
				}
			}
		}

		/// <summary>
		/// Builds the primary header from the occupancy or use label plus the display description.
		/// It loads CSF, HC and FP sections, and a balcony where applicable, on commercial pages.
		/// It loads STF, FE, HA and AC sections otherwise. The arguments after the feature label
		/// are: percent, allowUnder100, showErrorIcons, requiresNewPicklist, allowPast100,
		/// requiresLabel and allowZero.
		/// </summary>
		private void LoadQuestionsForPrimary()
		{
			string prefix;
			if (_isCommercial)
			{
				prefix = XVRS.OCCUPANCY___;
			}
			else
			{
				prefix = XVRS.USE___;
			}
			prefix = prefix + " " + _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc);
			bool showErrorIcons = false;

            // Error icons are hidden only on the very first load when the results page has not
            // been seen.
            if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
            {
                showErrorIcons = true;
            }

			if (_isCommercial)
			{
				LoadPrimaryQuestions(_pXVData.CSFSection, prefix, "", false,
					false, showErrorIcons, false, false, true, true);
			}

			else
			{
				LoadPrimaryQuestions(_pXVData.STFSection, prefix, STRUCTURAL_FEATURES_PREFIX, false,
					false, showErrorIcons, false, false, true, true);
				LoadPrimaryQuestions(_pXVData.FESection, prefix, FIXTURES_EQUIPMENT_PREFIX, false,
					false, showErrorIcons, false, false, true, true);
			}

			if (!_isCommercial)
			{
				LoadPrimaryQuestions(_pXVData.HASection, prefix, "", true,
					true, showErrorIcons, false, false, true, true);

				LoadPrimaryQuestions(_pXVData.ACSection, prefix, "", true,
					true, showErrorIcons, true, false, false, true);
			}

            if (_isCommercial)
            {
                // HC is loaded with allowZero false, matching the zero-total check in
                // ValidatePage.
                LoadPrimaryQuestions(_pXVData.HCSection, prefix, "", true,
                        true, showErrorIcons, true, false, true, false);

                LoadPrimaryQuestions(_pXVData.FPSection, prefix, "", false,
                        false, showErrorIcons, true, false, false, true);

				// A balcony is added only when the purpose's entry in the PU section has
				// HasBalconies set.
				if (BalconyApplicable(_pXVData.PurposeOrUse))
				{
					BalconySection balconySection = new BalconySection();
					balconySection.Initialize(_pXVData, _pXVWrit);
					AddBalcony(PRIMARY_INDEX, prefix, balconySection);

					balconySection.LoadData(PRIMARY_INDEX);
				}
				
			}
		}

		/// <summary>
		/// Finds purposeTag among the PU section's questions and returns that question's
		/// HasBalconies flag. A tag that is not present returns false.
		/// </summary>
		private bool BalconyApplicable(string purposeTag)
		{
			Questions questions = _pXVData.GetQuestions(_pXVData.PUSection);
			for (int i = 0, max = questions.Count; i < max; i++)
			{
				string tag = questions[i].Tag;
				if (tag == purposeTag)
				{
					return questions[i].HasBalconies;
				}
			}

			return false;
		}

		/// <summary>
		/// The primary purpose, walls, unfinished flag and profile are captured once here, so each
		/// secondary occupancy's temporary overrides can be undone.
		/// </summary>
		private void LoadQuestionsForSecondary()
		{
			string purposeOrUse = _pXVData.PurposeOrUse;
			int numWalls = _pXVData.NumberOfWalls;
			bool unfinished = _pXVData.Unfinished;
			double occupancyProfile = _pXVData.Profile;

			bool showErrorIcons = false;

            if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
            {
                showErrorIcons = true;
            }

			XVDoc doc = _pXVData.NewXVDoc;
			XVSecondaryOccupanciesDoc occupanciesDoc = doc.SecondaryOccupancies;
			// The counter is reset before the recursive load, so secondary section indexes restart
			// at 1 on every LoadData.
			_secondarySectionIndex = 0;
			LoadQuestionsForSecondary(occupanciesDoc, showErrorIcons, purposeOrUse, numWalls, unfinished, occupancyProfile);
		}
			
			
		/// <summary>
		/// For each occupancy in the list, the next section index is assigned. The occupancy's
		/// purpose, walls, unfinished flag and profile go into XVData, and its TC, RO, F and FS
		/// answers (plus ESO on commercial pages) replace those sections in the answer tree. Its
		/// question sections are then loaded, the primary values and answer-tree snapshot are
		/// restored, and the method recurses into the occupancy's nested list.
		/// </summary>
		private void LoadQuestionsForSecondary(XVSecondaryOccupanciesDoc secondaryOccupancies, bool showErrorIcons, string primaryPurpose, 
			int primaryNumberOfWalls, bool primaryUnfinished, double primaryOccupancyProfile)
		{
			XVSecondaryOccupancyDoc occupancyDoc = new XVSecondaryOccupancyDoc();

			int index = 0;

			//I don't really like doing this, but we have no choice given that
			//our previous iteration through this while subtly changes the filter
			//so that our demand for the next set of answers causes a failure.
			//The subtle change made to the filter is because we add a number
			//to the section name.
			ABSymbolTree3Doc originalFilter = new ABSymbolTree3Doc(_pXVData.EstData.Info.XpertVars);

			if (secondaryOccupancies.GetFirst(occupancyDoc))
			{
				do
				{
					// Pre-increment makes the first secondary section index 1, directly after
					// PRIMARY_INDEX; nested occupancies continue the same count depth-first.
					index = ++_secondarySectionIndex;
					//Set the appropriate values in the vars ourselves so we can add the appropriate
					// prefix to the secondary occupancy question descriptions.

					string purpose = occupancyDoc.PurposeTag;
					int walls = occupancyDoc.NumberOfWalls;
					// The unfinished flag is used only for attached occupancies; detached ones
					// always load as finished.
					bool unfinished = (occupancyDoc.Attached) ? occupancyDoc.Unfinished : false;
					
					// Profile stays 0.0 unless the estimate is commercial (stories) or
					// agricultural.
					double profile = 0.0;
					
					if(_pXVData.IsCommercial)
					{
						profile = occupancyDoc.Stories;
					}
					else if (_pXVData.IsAgricultural)
					{
						profile = occupancyDoc.GetAgNumberOfStories();
					}

					_pXVData.PutPurposeOrUse(purpose, false);
					_pXVData.PutNumberOfWalls(walls, false);
					_pXVData.PutUnfinished(unfinished, false);
					_pXVData.PutProfile(profile, false);

					ABSymbolTree3Doc vars = _pXVData.EstData.Info.XpertVars;

					//Clear supporting-walls and replace with occupancy's supporting walls.
					int sfSection = _pXVData.TCSection;
					string sfTag = _pXVData.GetQuestionSectionTag(sfSection);
					// Each of these sections is cleared before the occupancy's items are written,
					// so no primary answer survives in a section the occupancy leaves empty.
					_pXVData.ClearQuestionSection(vars, sfSection, sfTag);
					_pXVData.SaveSecondaryOccupancyQuestionSectionItemInfo(vars,
						occupancyDoc.SupportingWallsItemsInfo, sfTag);

					//Clear ros and replace with occupancy's ros.
					int rorSection = _pXVData.ROSection;
					string rorTag = _pXVData.GetQuestionSectionTag(rorSection);
					_pXVData.ClearQuestionSection(vars, rorSection, rorTag);
					_pXVData.SaveSecondaryOccupancyQuestionSectionItemInfo(vars,
						occupancyDoc.ROItemsInfo, rorTag);

					//Clear foundation and replace with occupancy's foundation.
					int fdSection = _pXVData.FSection;
					string fdTag = _pXVData.GetQuestionSectionTag(fdSection);
					_pXVData.ClearQuestionSection(vars, fdSection, fdTag);
					_pXVData.SaveSecondaryOccupancyQuestionSectionItemInfo(vars,
						occupancyDoc.FoundationItemsInfo, fdTag);

					//Clear floors and stairs and replace with occupancy's floors and stairs.
					int fsSection = _pXVData.FSSection;
					string fsTag = _pXVData.GetQuestionSectionTag(fsSection);
					_pXVData.ClearQuestionSection(vars, fsSection, fsTag);
					_pXVData.SaveSecondaryOccupancyQuestionSectionItemInfo(vars,
						occupancyDoc.FSItemsInfo, fsTag);

					string prefix = XVRS.ADDITIONAL_OCCUPANCY_NUMBER;
					if (!_isCommercial)
					{
						prefix = XVRS.ADDITIONAL_USE_NUMBER;
					}
					// For Number 2 this gives the additional-occupancy or additional-use label,
					// then "2 - " and the display name.
					prefix = prefix + occupancyDoc.Number;
					prefix += " - ";
					string occupancyName = _pXVWrit.GetDisplayPurposeDesc(occupancyDoc.PurposeDesc);
					prefix += occupancyName;

					
					if (_isCommercial)
					{
		
						XVCSFItemsInfoDoc csfItemsInfo = occupancyDoc.CSFItemsInfo;
						LoadSecondaryQuestions(index, _pXVData.CSFSection, csfItemsInfo, prefix,
						"", false, false, showErrorIcons, false, false, true, true);
					}
					else
					{
						XVSTFItemsInfoDoc stfItemsInfo = occupancyDoc.STFItemsInfo;
						XVFEItemsInfoDoc feItemsInfo = occupancyDoc.FEItemsInfo;

						LoadSecondaryQuestions(index, _pXVData.STFSection, stfItemsInfo, prefix,
							STRUCTURAL_FEATURES_PREFIX, false, false, showErrorIcons, false, false, true, true);
						LoadSecondaryQuestions(index, _pXVData.FESection, feItemsInfo, prefix,
							FIXTURES_EQUIPMENT_PREFIX, false, false, showErrorIcons, false, false, true, true);
					}

					XVHAItemsInfoDoc haItemsInfo = occupancyDoc.HAItemsInfo;
					XVACItemsInfoDoc acItemsInfo = occupancyDoc.ACItemsInfo;
					XVHCItemsInfoDoc hcItemsInfo = occupancyDoc.HCItemsInfo;
					XVFPItemsInfoDoc fpItemsInfo = occupancyDoc.FPItemsInfo;

					if (!_isCommercial)
					{
						LoadSecondaryQuestions(index, _pXVData.HASection, haItemsInfo, prefix, "", true,
							true, showErrorIcons, false, false, true, true);
						LoadSecondaryQuestions(index, _pXVData.ACSection, acItemsInfo, prefix, "", true,
							true, showErrorIcons, true, false, false, true);
					}
					else
					{
						//Clear ESO and replace with occupancy's ESO.
						int esoSection = _pXVData.ESOSection;
						string esoTag = _pXVData.GetQuestionSectionTag(esoSection);
						_pXVData.ClearQuestionSection(vars, esoSection, esoTag);
						_pXVData.SaveSecondaryOccupancyQuestionSectionItemInfo(vars,
							occupancyDoc.ESOItemsInfo, esoTag);

						LoadSecondaryQuestions(index, _pXVData.HCSection, hcItemsInfo, prefix, "", true,
							true, showErrorIcons, true, false, true, false);
						LoadSecondaryQuestions(index, _pXVData.FPSection, fpItemsInfo, prefix, "", false,
							false, showErrorIcons, true, false, false, true);

						if (BalconyApplicable(purpose))
						{
							BalconySection balconySection = new BalconySection();
							balconySection.Initialize(_pXVData, _pXVWrit);
							AddBalcony(index, prefix, balconySection);

							balconySection.LoadData(index);
						}
					}

					//Now restore the data we changed in the vars.
					_pXVData.PutPurposeOrUse(primaryPurpose, false);
					_pXVData.PutNumberOfWalls(primaryNumberOfWalls, false);
					_pXVData.PutUnfinished(primaryUnfinished, false);
					_pXVData.PutProfile(primaryOccupancyProfile, false);
					
					ABSymbolTree3Doc newVar = _pXVData.EstData.Info.XpertVars;
					newVar.Assign(originalFilter);

					XVSecondaryOccupanciesDoc additionalOccupanciesUsesDoc =
						occupancyDoc.AdditionalOccupanciesUses;
					LoadQuestionsForSecondary(additionalOccupanciesUsesDoc, showErrorIcons, primaryPurpose, primaryNumberOfWalls, primaryUnfinished, primaryOccupancyProfile);

				} while (secondaryOccupancies.GetNext(occupancyDoc, occupancyDoc));
			}
		}

		/// <summary>
		/// A negative occupancyID selects the primary section, matching the -1 used by
		/// ValidatePage. A positive ID is used directly as a section index, and 0 returns false.
		/// controlID is a question section ID, located through QuestionSections to find the
		/// picklist at the same position. A match shows error icons, takes focus and returns true.
		/// </summary>
		public bool SetFocus(int occupancyID, int controlID)
		{
			List<DynamicSection> dynSections = GetAddedSections();

			if (occupancyID < 0)
			{
				DynamicSection section = dynSections[PRIMARY_INDEX];
				List<Picklist> picklists = section.PickLists;
				List<int> qSections = section.QuestionSections;

				int picklistIndex = qSections.IndexOf(controlID);

				if (picklistIndex > -1 && picklistIndex < picklists.Count)
				{
					Picklist picklist = picklists[picklistIndex];
					picklist.ShowErrorIcons = true;
					picklist.Focus();
          picklist.Select();
					return true;
				}
			}
			else if (occupancyID > PRIMARY_INDEX)
			{
				DynamicSection section = dynSections[occupancyID];
				List<Picklist> picklists = section.PickLists;
				List<int> qSections = section.QuestionSections;

				int picklistIndex = qSections.IndexOf(controlID);

				if (picklistIndex > -1 && picklistIndex < picklists.Count)
				{
					Picklist picklist = picklists[picklistIndex];
					picklist.ShowErrorIcons = true;
					picklist.Focus();
          picklist.Select();
					return true;
				}

			}

			return false;
		}

		/// <summary>
		/// Always returns false; this page has no building-dimension controls to focus.
		/// </summary>
		public bool SetFocus(int buildingID, bool buildingDimension, int useID, int controlID)
		{
			return false;
		}
		#endregion Private Methods

		#region Private Data

		/// <summary>
		/// The primary occupancy's section is always the first one added by LoadData.
		/// </summary>
		private const int PRIMARY_INDEX = 0;

		private bool _allowNegativeUserDefinedFeatures;
		/// <summary>
		/// True until the first LoadData finishes; while true and the results page is unseen, error
		/// icons stay hidden.
		/// </summary>
		private bool _firstTime;
		private bool _isCommercial;
		/// <summary>
		/// True only during LoadData; it blocks _pklst_PicklistChanged from recording edits.
		/// </summary>
		private bool _onLoad;
		private UserDefinedFeatureSection _pUserDefinedFeatureSection;
		private AuxiliaryStructuresSection _pAuxiliaryStructuresSection;
		private XVData _pXVData;
		private XVWriter _pXVWrit;
		private int _uiSectionSeen;
		/// <summary>
		/// Display counter for attached buildings, used only while ValidatePage runs.
		/// </summary>
		private int _buildingNumber;
		/// <summary>
		/// Last section index assigned by LoadQuestionsForSecondary; 0 means only the primary has
		/// been added.
		/// </summary>
		private int _secondarySectionIndex;

		#endregion Private Data
	}
}
