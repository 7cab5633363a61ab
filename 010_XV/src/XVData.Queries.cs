/*
 * Answers read-side queries and small state updates for the estimate's expert data, and parses the
 * range and command syntax of the item hierarchy. Several lookups work the same way: they take the
 * question list for a section, build a filter from the section tag or the standard filter, and
 * read answers from the project's XpertVars tree, where an answer of 100 marks the chosen option.
 * Some results are cached in fields (_structQuality, _subtotalGrpDescArray, the static
 * _standardFilter) and are rebuilt only while still empty. The Put methods change a field only
 * when the value differs and then, depending on their flags, raise the communication instance's
 * Changed and final-refresh notifications. The parsers work on a line and a position index and
 * advance that index only when they succeed.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using PL = Ixrerio.Busi.PL;
using ScaledXML = Core.Sys.ScaledXML;


namespace XV
{
	public abstract partial class XVData
	{
		/// <summary>
		/// Maps a one-letter quality tag to its point value. Any tag not listed, including the
		/// unknown tag "U", falls through to default and yields 0, the same value as minimal
		/// finish.
		/// </summary>
		public double GetQualityPointsFromTag(string qualityTag)
		{
			// get categories to calulate quality points with
			double qualityPoints = 0.0;
			switch (qualityTag)
			{
				case QUALITY_TAG_MINIMAL_FINISH:
					qualityPoints = 0;
					break;
				case QUALITY_TAG_ECONOMY:
					qualityPoints = 1;
					break;
				case "A":
					qualityPoints = QUALITY_POINTS_STANDARD;
					break;
				case "H":
					qualityPoints = QUALITY_POINTS_ABOVE_AVERGAGE;
					break;
				case "C":
					qualityPoints = QUALITY_POINTS_CUSTOM;
					break;
				case "P":
					qualityPoints = QUALITY_POINTS_PREMIUM;
					break;
				default:
					break;
			}

			return qualityPoints;
		}
		/// <summary>
		/// The result is cached in _structQuality once found, so later calls return it without
		/// looking at section or sectionTag. If no question in the section has an answer of 100,
		/// the cache stays empty and the search runs again on the next call.
		/// </summary>
		public string GetStructQuality(int section, string sectionTag)
		{
			if (_structQuality.Length == 0)
			{
				// get questions from section
				Questions qs = this.GetQuestions(section);
				// find out which one applies to this structure & section
				ABSymbolTree3Doc xv = ((ProjectDoc)this.EstData).Info.XpertVars;
				ABPairSet filter = new ABPairSet();
				int qSize = qs.Count;
				// create filter
				CreateSectionFilter(filter, sectionTag);
				for (int q = 0; q < qSize; q++)
				{
					string t = qs[q].Tag;
					ABPair aPair = new ABPair(t, 0);
					xv.GetAnswer(filter, aPair);
					// An answer of 100 marks the selected option; the first question in list order
					// that has it wins.
					if (aPair.Answer.GetInt() == 100)
					{ // found it
						// remember it
						_structQuality = t;
						break;
					}
				}
			}

			return _structQuality;
		} 
		
	
		/// <summary>
		/// Indices below 0 or at or past the end of _structVarsEdited return false instead of
		/// throwing.
		/// </summary>
		public bool GetStructVarEdited(int var)
		{
			bool answer = false;
			if ( (var > -1) && (var < _structVarsEdited.Count) )
			{
				answer = _structVarsEdited[var];
			}
			return answer;
		}

		/// <summary>
		/// Filled lazily from the item hierarchy on first use; if filling adds nothing, the fill is
		/// attempted again on each call.
		/// </summary>
		public Questions GetSubtotalGrpDescArray()
		{
			if (_subtotalGrpDescArray.Count == 0)
			{
				this.FillGroupingDescsFromItemHierarchy();
			}
			return _subtotalGrpDescArray;
		}

		public string GetTagForQuestionSectionAndDescription(int questionSection, string desc)
		{

			Questions questions = GetQuestions(questionSection);
			ABPairSet filter = new ABPairSet();
			int cnt = questions.Count;
			CreateSectionFilter(filter, GetTagForQuestionSection(questionSection));
			for (int i = 0; i < cnt; i++)
			{
				// Matches on the question description by exact, case-sensitive string equality and
				// returns the tag of the first match, or an empty string.
				if (questions[i].Desc == desc)
				{
					return questions[i].Tag;
				}
			}

			return "";
		}
		/// <summary>
		/// The dynamic flag selects between the _dynamicQuestions and _questions arrays, which are
		/// indexed by the same section number.
		/// </summary>
		public Questions GetQuestions(int qs, bool dynamic)
		{
			if (qs >= 0 && qs < this.QuestionSectionCount)
			{
				if (dynamic)
				{
					return _dynamicQuestions[qs];
				}
				else
				{
					return _questions[qs];
				}
			}

			if (dynamic)
			{
				return _dynamicQuestions[qs];
			}

			return _questions[qs];
		}
		public Questions GetQuestions(int qs)
		{
			return GetQuestions(qs, false);
		}
		public virtual double GetRoomHeight(int grpID)
		{
			return 0.0;
		}
		/// <summary>
		/// A substring test on the stored tag string from GetTagsEditedForQuestionSection; an empty
		/// stored string gives false for any non-empty tag.
		/// </summary>
		public virtual bool GetTagEditedForQuestionSection(int qs, [NotNull]string tag)
		{
			bool result = false;
			string a = GetTagsEditedForQuestionSection(qs);
			if (a.Contains(tag))
			{
				result = true;
			}
			return result;

		}
		public string GetTagsEditedForQuestionSection(int qs)
		{
			string sect = GetQuestionSectionTag(qs);
			// The edited tags for a section are stored under a single key formed by appending the
			// section tag to TAG_EDITED_TAGS_FOR_SECTION.
			string tag = TAG_EDITED_TAGS_FOR_SECTION + sect;
			// Starts empty, so an empty string is returned if ReadString leaves it unset.
			string tags = "";
			ReadString(((ProjectDoc)this.EstData).Info.XpertVars, GetStandardFilter(), tag, ref tags);
			return tags;
		}
		[NotNull]
		public string GetTagForSingleAnswerQuestionSection(int sectionID)
		{
			// Same search as GetStructQuality but without caching: returns the tag of the first
			// question in the section whose answer is 100, or an empty string.
			Questions questions = GetQuestions(sectionID);
			ABSymbolTree3Doc xpertVars = ((ProjectDoc)this.EstData).Info.XpertVars;
			ABPairSet filter = new ABPairSet();
			int cnt = questions.Count;
			CreateSectionFilter(filter, GetQuestionSectionTag(sectionID));
			string answered = string.Empty;
			for (int i = 0; i < cnt; i++)
			{
				string tag = questions[i].Tag;
				ABPair current = new ABPair(tag, 0);
				xpertVars.GetAnswer(filter, current);
				int val = current.Answer.GetInt();
				if (val == 100)
				{ // found it
					answered = tag;
					break;
				}
			}
			return answered;
		}
		/// <summary>
		/// Builds the shared static X/SOLDEFEN filter on the first call, when its Head is still
		/// null; every later call returns the same object, so all instances share it.
		/// </summary>
		public static ABPairSet GetStandardFilter()
		{
			if (_standardFilter.Head == null)
			{
				ABPair pair1 = new ABPair("X", 0);
				ABPair pair2 = new ABPair("SOLDEFEN", 0.0);
				_standardFilter.AddPairToTail(pair1);
				_standardFilter.AddPairToTail(pair2);
				// The handler pair is pointed at the head and the working handler reset so the
				// filter is ready to be walked from its first pair.
				_standardFilter.HandlerPair = _standardFilter.Head;
				_standardFilter.ResetWorkingHandler();
			}
			return _standardFilter;
		}
		public virtual string GetTagForQuestionSection(int qs)
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns a new list holding the section's question objects, minus the minimal-finish tag
		/// when includeBasement is false and minus the unknown tag "U" when includeUnknown is
		/// false.
		/// </summary>
		public Questions GetQualities(bool includeBasement, bool includeUnknown, int qualityQuestionSection,bool dynamic)
		{

			Questions ql = new Questions();

			Questions questions = GetQuestions(qualityQuestionSection,dynamic);
			int qSize = questions.Count;
			for (int q = 0; q < qSize; q++)
			{
				string tag = questions[q].Tag;
				bool ok = true;
				if (!includeBasement)
				{
					if (this.IsMinimalFinishQualityTag(tag))
					{
						ok = false;
					}
				}
				if (ok)
				{
					if (includeUnknown)
					{
						ql.Add(questions[q]);
					}
					else if (!IsUnknownQualityTag(tag))
					{
						ql.Add(questions[q]);
					}
				}
			}
			return ql;
		}

		public virtual string GetRoomQuestionSections(XVRoomDoc pRoom, bool requiredOnly)
		{
			return string.Empty;
		}
		public virtual XVValues GetRoomSizeValues(XVRoomDoc pRoom)
		{
			string[] empty = new string[0];
			XVValues _size = new XVValues(empty, empty, 0);
			return _size;
		}
		/// <summary>
		/// Estimates the perimeter by treating each floor as a square: footprint area is ground
		/// square feet divided by stories, and four sides of its square root give the perimeter.
		/// Example: 2400 sq ft over 2 stories gives sqrt(1200) ≈ 34.64, times 4 ≈ 138.6.
		/// </summary>
		protected double GetAttachedPerimeter([NotNull]XVSecondaryOccupancyDoc secondaryOccupancy)
		{
			double attachedPerimeter = 0; // to be calculated
			double groundSqft = 0;
			if (IsAgricultural)
			{
				// Agricultural occupancies use the calculated square footage; commercial ones use
				// the entered SF.
				groundSqft = secondaryOccupancy.CalculatedSF;
			}
			else if (IsCommercial)
			{
				groundSqft = secondaryOccupancy.SF;
			}

			double numberOfSidesForCalc = 4.0;
			double numberStories = 0.0;
			if (IsCommercial)
			{
				numberStories = secondaryOccupancy.Stories;
			}
			else if (IsAgricultural)
			{
				numberStories = secondaryOccupancy.GetAgNumberOfStories();
			}

			// With no stories, as for any occupancy that is neither commercial nor agricultural,
			// the perimeter stays 0 and no division by zero occurs.
			if (numberStories > 0)
				attachedPerimeter = Math.Sqrt(groundSqft / numberStories) * numberOfSidesForCalc;

			return attachedPerimeter;
		}

		/// <summary>
		/// Returns false when the main structure or any addition with positive square footage was
		/// built after latestYear. Additions are checked only when structureSF is positive.
		/// </summary>
		protected bool GetInLatestYear(int latestYear, int mainYearBuilt, int structureSF)
		{
			XVDoc estimate = this.NewXVDoc;
			XVAdditionsDoc additions = estimate.Additions;
			XVAdditionDoc addition;
			if (structureSF > 0 && additions.GetFirst(out addition))
			{// Check Additions Year Built
				do
				{
					int year = addition.Year;
					int sf = addition.SF;
					double num = sf;
					double denom = structureSF;
					double percentage = num / denom;
					// percentage is positive only when the addition's SF is positive, so zero-size
					// additions never fail the check.
					if (year > latestYear && percentage > 0)
					{
						return false;
					}
				} while (additions.GetNext(addition, out addition));
			}
			if (mainYearBuilt > latestYear)
			{ // Check main year built
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns the percentage of the structure built within [beginningYear, endYear]. Each
		/// addition contributes its SF over structureSF, and the main structure is credited with
		/// whatever share the additions leave. Example: structureSF 2000, one 500 sq ft addition
		/// from 1990, main built 1970, range 1960–1980: the addition is outside the range but takes
		/// 0.25, so the main adds 0.75 and the result is 75.
		/// </summary>
		protected double GetPercentageOfYearsThatApply(int beginningYear, int endYear, int mainYearBuilt, int structureSF)
		{
			double percentage = 0.0;
			double percentageFromChildren = 0.0;
			XVDoc estimate = this.NewXVDoc;
			XVAdditionsDoc additions = estimate.Additions;
			XVAdditionDoc addition;
			if (structureSF > 0 && additions.GetFirst(out addition))
			{// Check Additions Year Built
				do
				{
					int year = addition.Year;
					double percentFrom = (double)addition.SF / (double)structureSF;
					if (year >= beginningYear && year <= endYear)
					{
						percentage += percentFrom;
					}
					// Every addition's share is summed, in range or not, so that the main
					// structure's share below is the remainder.
					percentageFromChildren += percentFrom;
				} while (additions.GetNext(addition, out addition));
			}
			if (mainYearBuilt >= beginningYear && mainYearBuilt <= endYear)
			{ // Check main year built
				double percentFrom = 1.0 - percentageFromChildren;
				percentage += percentFrom;
			}
			return percentage * 100;
		}
		/// <summary>
		/// A finished structure always returns true. An unfinished one returns true only when an
		/// ESO section exists and its IPW value is positive.
		/// </summary>
		public bool GetUnfinishedInteriorPartitionWallsApplies()
		{
			bool applies = Unfinished;

			if (applies)
			{
				int eso = ESOSection;
				if (eso != -1)
				{
					double fixtures = GetValueForQuestionSectionAndExpression(GetTagForQuestionSection(eso), "IPW");
					if (fixtures > 0)
					{
						return true;
					}
				}
				return false;
			}

			return true;
		}

		/// <summary>
		/// Decides for a secondary occupancy. Null falls back to the main structure, an attached
		/// occupancy answers for itself, and otherwise the built-in flag is used when it can be
		/// found, with the main structure's answer as a last resort.
		/// </summary>
		public bool GetUnfinishedInteriorPartitionWallsApplies(XVSecondaryOccupancyDoc secondaryOccupancyDoc)
		{
			if (secondaryOccupancyDoc == null)
			{
				return GetUnfinishedInteriorPartitionWallsApplies();
			}

			if (secondaryOccupancyDoc.Attached)
			{
				return secondaryOccupancyDoc.GetUnfinishedInteriorPartitionWallsApplies();
			}

			bool builtIn = false;
			bool found = secondaryOccupancyDoc.GetSecondaryOccupancyIsBuiltInToAttachedOccupancy(ref builtIn);
			if (found)
			{
				return builtIn;
			}

			return GetUnfinishedInteriorPartitionWallsApplies();
		}
		/// <summary>
		/// The occupancy categories are tested in order and the first match picks the setting, so a
		/// structure flagged as more than one category takes the earlier one. If none match, the
		/// result is 0.
		/// </summary>
		protected double GetMaximumDepreciationPercent()
		{
			double value = 0;
			if (this.IsResidential)
			{
				value = Settings.ResMaximumDepreciationPercentage;
			}
			else if (IsCommercial)
			{
				value = Settings.CmcMaximumDepreciationPercentage;
			}
			else if (IsAgricultural)
			{
				value = Settings.AgrMaximumDepreciationPercentage;
			}
			else if (IsCondoBWI)
			{
				value = Settings.CndMaximumDepreciationPercentage;
			}
			else if (IsManHome)
			{
				value = Settings.ManHomeMaximumDepreciationPercentage;
			}
			return value;
		}
		/// <summary>
		/// Collects condition-matched blocks from the CALCULATION branch and then extracts
		/// price-list items from them: the main blocks always, room blocks for residential and
		/// condo estimates, and attached-structure blocks for manufactured homes. Returns false at
		/// the first step that fails.
		/// </summary>
		protected bool GetPLItemsFromInfo(PLItemArray plItems, ABSymbolTree3Doc pInputData)
		{
			IHBlockArray structureBlocks = new IHBlockArray();
			IHBlockArray roomBlocks = new IHBlockArray();
			IHBlockArray attachedStructureBlocks = new IHBlockArray();

			var pathToMainBlocks = new List<string> { "CALCULATION", "MAIN" };
			var pathToRoomBlocks = new List<string> { "CALCULATION", "ROOMS" };
			var pathToAttachedStructureBlocks = new List<string> { "CALCULATION", "ATTACHED STRUCTURES" };

			// get blocks from IH
			if (!GetConditionalDataBlocks(pathToMainBlocks, structureBlocks, pInputData))
			{
				return false;
			}
			if (this.IsResidential || this.IsCondoBWI || this.IsCondoAB)
			{
				if (!GetConditionalDataBlocks(pathToRoomBlocks, roomBlocks, pInputData))
				{
					return false;
				}
			}
			else if (this.IsManHome)
			{
				if (!GetConditionalDataBlocks(pathToAttachedStructureBlocks, attachedStructureBlocks, pInputData))
				{
					return false;
				}
			}
			// extract items from all the blocks
			if (!ExtractStructItems(plItems, structureBlocks, pInputData))
			{
				return false;
			}

			// The same XVRoomDoc instance is passed as both the current and the next room, so each
			// iteration reuses one object.
			XVRoomDoc room;
			double groupID;
			XVRoomDoc pRoomDoc;
			if (this.IsResidential || this.IsCondoBWI || this.IsCondoAB)
			{
				room = new XVRoomDoc();
				if (XVRooms.GetFirst(room))
				{
					groupID = 0;
					do
					{
						// groupID holds the last room quality points seen and starts at 0.
						// _roomQualityPoints is set and SetFunctions rerun only when the value
						// changes. Example: rooms with points 3, 3, 5 trigger it twice, and a
						// first room with 0 points triggers nothing.
						if (groupID != room.RoomQualityPoints)
						{
							_roomQualityPoints = room.RoomQualityPoints;
							SetFunctions();
							groupID = _roomQualityPoints;
						}
						if (!ExtractRoomItems(plItems, roomBlocks, room))
						{
							return false;
						}
					} while (XVRooms.GetNext(room, room));
				}
			}
			else if (this.IsManHome)
			{
				pRoomDoc = new XVRoomDoc();
				if (XVRooms.GetFirst(pRoomDoc))
				{
					do
					{
						if (!ExtractRoomItems(plItems, attachedStructureBlocks, pRoomDoc))
						{
							return false;
						}

					} while (XVRooms.GetNext(pRoomDoc, pRoomDoc));
				}
			}

			//# clear calc progress text
			OnCalcProgressSetLine2Text("");

			return true;
		}
		/// <summary>
		/// Uses the state from the PROPERTY address and falls back to the HOME address when the
		/// first is missing or has an empty state. Returns an empty string if neither has one.
		/// </summary>
		protected string GetPropertyState()
		{
			ClientDoc client = ((ProjectDoc)this.EstData).Client;
			string state = "";
			Ixrerio.Data.Contact.AddressDoc addrDoc;
			if (client.Addresses.Get("PROPERTY", out addrDoc))
			{
				state = addrDoc.State;
			}
			if (state.Length == 0)
			{
				if (client.Addresses.Get("HOME", out addrDoc))
				{
					state = addrDoc.State;
				}
			}
			return state;
		}

		/// <summary>
		/// Linear scan over the first count sections, comparing each section's tag; returns -1 when
		/// no section matches.
		/// </summary>
		protected virtual int GetQuestionSectionFromQuestionSectionTag(string tag, int count)
		{
			for (int i = 0; i < count; i++)
			{
				if (tag == GetQuestionSectionTag(i))
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns the first ATTR_XPERT_VAR child whose ATTR_NAME equals name, continuing through
		/// later siblings when the first one does not match. Returns null when the parent has no
		/// such child or none match.
		/// </summary>
		private static ScaledXML.Element GetFirstXpertVarByName([NotNull]ScaledXML.Element parent, string name)
		{ // Outdated should use ABSymbolTree3Doc functions
			ScaledXML.Element e = parent.GetFirstChildByTag(ATTR_XPERT_VAR);

			if (e != null)
			{
				var value = e.GetAttributeValue(ATTR_NAME);
				if (value != null && value == name)
				{
					return e;
				}
				else
				{
					return GetNextXpertVarByName(e, name);
				}
			}
			return e;
		}
		/// <summary>
		/// Walks forward over siblings tagged ATTR_XPERT_VAR, starting after e, and stops at the
		/// first whose ATTR_NAME equals name. Returns null when the siblings run out.
		/// </summary>
		private static ScaledXML.Element GetNextXpertVarByName([NotNull]ScaledXML.Element e, string name)
		{
			// Outdated should use ABSymbolTree3Doc functions

			e = e.GetNextSibByTag(ATTR_XPERT_VAR);
			while (e != null)
			{
				var value = e.GetAttributeValue(ATTR_NAME);
				if (value != null && value == name)
				{
					break;
				}
				else
				{
					e = e.GetNextSibByTag(ATTR_XPERT_VAR);
				}
			}
			return e;
		}

		
		/// <summary>
		/// Among the SECTION expert-variable elements under parent, returns the first whose
		/// ATTR_VALUE equals name, or null.
		/// </summary>
		private static ScaledXML.Element GetSectionXpertVar(
			[NotNull]ScaledXML.Element parent,
			string name)
		{ // Outdated should use ABSymbolTree3Doc functions
			ScaledXML.Element e = GetFirstXpertVarByName(parent, "SECTION");
			while (e != null)
			{
				if (e.GetAttributeValue(ATTR_VALUE) == name)
				{
					break;
				}
				e = GetNextXpertVarByName(e, "SECTION");
			}
			return e;
		}
		/// <summary>
		/// The window-density questions apply when the first conditional block under STRUCTURE/WD
		/// yields at least one question. Any further blocks are not examined.
		/// </summary>
		public bool GetWindowDensityApplies()
		{
			bool applies = false;
			var pathInfo = new List<string> { INPUT_ITEM_HIER_BRANCH, "STRUCTURE", "WD" };

			IHBlockArray blocks = new IHBlockArray();
			GetConditionalDataBlocks(pathInfo, blocks);
			int bCount = blocks.Count;
			if (bCount > 0)
			{
				var block = blocks[0].Data;
				Questions questions = new Questions();


				FillQuestionArrayFromIH(questions, block);
				int qCount = questions.Count;
				if (qCount > 0)
				{
					applies = true;
				}
			}

			return applies;
		}
		/// <summary>
		/// Same test as GetWindowDensityApplies, for the STRUCTURE/RFS path.
		/// </summary>
		public bool GetRoofStructureApplies()
		{
			bool applies = false;

			var pathInfo = new List<string> { INPUT_ITEM_HIER_BRANCH, "STRUCTURE", "RFS" };

			IHBlockArray blocks = new IHBlockArray();
			GetConditionalDataBlocks(pathInfo, blocks);
			int bCount = blocks.Count;
			if (bCount > 0)
			{
				var block = blocks[0].Data;
				Questions questions = new Questions();


				FillQuestionArrayFromIH(questions, block);
				int qCount = questions.Count;
				if (qCount > 0)
				{
					applies = true;
				}
			}

			return applies;
		}

		/// <summary>
		/// No effect when the value is unchanged. When setChanged is false the field is updated
		/// silently, without a change or refresh notification.
		/// </summary>
		public void PutBasementQuality(string basementQuality, bool setChanged)
		{
			if (_basementQuality != basementQuality)
			{
				_basementQuality = basementQuality;

				if (setChanged)
				{
					this.CommunicationInstance.Changed();
					this.PutFinalNeedsRefresh();
				}
			}
		}
		public void PutBasementQuality(string basementQuality)
		{
			this.PutBasementQuality(basementQuality, true);
		}

		/// <summary>
		/// Same change-only pattern as PutBasementQuality, for the below-grade use value.
		/// </summary>
		public void PutBelowGradeUse(int belowGradeUse, bool setChanged)
		{
			if (_belowGradeUse != belowGradeUse)
			{
				_belowGradeUse = belowGradeUse;

				if (setChanged)
				{
					this.CommunicationInstance.Changed();
					this.PutFinalNeedsRefresh();
				}
			}
		}
		public void PutBelowGradeUse(int belowGradeUse)
		{
			this.PutBelowGradeUse(belowGradeUse, true);
		}

		/// <summary>
		/// Unlike PutBasementQuality, Changed is raised on every real change; the flag controls
		/// only the final-refresh request.
		/// </summary>
		public void PutDefaultsApplied(bool v, bool putFinalNeedsRefresh)
		{
			if (this.DefaultsApplied != v)
			{
				this.DefaultsApplied = v;
				this.CommunicationInstance.Changed();
				if (putFinalNeedsRefresh)
				{
					this.PutFinalNeedsRefresh();
				}
			}
		}

		/// <summary>
		/// A null doc means the main structure, so its ACVCondition is used; otherwise the
		/// secondary occupancy's own condition is used.
		/// </summary>
		protected void SetConditionFactor(XVSecondaryOccupancyDoc doc)
		{
			double value;
			if (doc == null)
			{
				value = ACVCondition;
			}
			else
			{
				value = doc.ACVCondition;
			}
			_conditionFactor = value;
		}
		protected void SetConditionFactor()
		{
			_conditionFactor = ACVCondition;
		}
		/// <summary>
		/// Same test as GetWindowDensityApplies, for the STRUCTURE/FM path.
		/// </summary>
		public bool GetFoundationMaterialApplies()
		{
			bool applies = false;

			var pathInfo = new List<string> { INPUT_ITEM_HIER_BRANCH, "STRUCTURE", "FM" };

			IHBlockArray blocks = new IHBlockArray();
			GetConditionalDataBlocks(pathInfo, blocks);
			int bCount = blocks.Count;
			if (bCount > 0)
			{
				var block = blocks[0].Data;
				Questions questions = new Questions();

				FillQuestionArrayFromIH(questions, block);
				int qCount = questions.Count;
				if (qCount > 0)
				{
					applies = true;
				}
			}

			return applies;
		}

		public void PutStructureDefaultsApplied(bool v, bool putFinalNeedsRefresh)
		{
			if (this.StructureDefaultsApplied != v)
			{
				this.StructureDefaultsApplied = v;
				this.CommunicationInstance.Changed();
				if (putFinalNeedsRefresh)
				{
					this.PutFinalNeedsRefresh();
				}
			}
		}
		public void PutStructureDefaultsApplied(bool v)
		{
			this.PutStructureDefaultsApplied(v, true);
		}
		public void PutStructuralOptionsDefaultsApplied(bool v, bool putFinalNeedsRefresh)
		{
			if (this.StructuralOptionsDefaultsApplied != v)
			{
				this.StructuralOptionsDefaultsApplied = v;
				this.CommunicationInstance.Changed();
				if (putFinalNeedsRefresh)
				{
					this.PutFinalNeedsRefresh();
				}
			}
		}
		public void PutStructuralOptionsDefaultsApplied(bool v)
		{
			this.PutStructuralOptionsDefaultsApplied(v, true);
		}
		public void PutCommonFixturesDefaultsApplied(bool v, bool putFinalNeedsRefresh)
		{
			if (this.CommonFixturesDefaultsApplied != v)
			{
				this.CommonFixturesDefaultsApplied = v;
				this.CommunicationInstance.Changed();
				if (putFinalNeedsRefresh)
				{
					this.PutFinalNeedsRefresh();
				}
			}
		}
		public void PutCommonFixturesDefaultsApplied(bool v)
		{
			this.PutCommonFixturesDefaultsApplied(v, true);
		}
		/// <summary>
		/// Compares doubles exactly, so any difference counts as a change. Unlike the other Put
		/// methods, this one never requests a final refresh.
		/// </summary>
		public void PutExteriorWallFinishCalculated(double exteriorWallFinishCalculated, bool setChanged)
		{
			if (exteriorWallFinishCalculated != this.ExteriorWallFinishCalculated)
			{
				this.ExteriorWallFinishCalculated = exteriorWallFinishCalculated;
				if (setChanged)
				{
					this.CommunicationInstance.Changed();
				}
			}
		}
		public void PutExteriorWallFinishCalculated(double exteriorWallFinishCalculated)
		{
			this.PutExteriorWallFinishCalculated(exteriorWallFinishCalculated, true);
		}

		/// <summary>
		/// Clears the flag without notifying the communication instance.
		/// </summary>
		public void PutFinalDoesNotNeedRefresh()
		{
			if (_finalNeedsRefresh)
			{
				_finalNeedsRefresh = false;
			}
		}

		/// <summary>
		/// Changed is raised only on the transition from false to true, but FinalNeedsRefresh is
		/// signalled on every call, even when the flag was already set.
		/// </summary>
		public void PutFinalNeedsRefresh()
		{
			if (!_finalNeedsRefresh)
			{
				_finalNeedsRefresh = true;
				this.CommunicationInstance.Changed();
			}
			this.CommunicationInstance.FinalNeedsRefresh();
		}

		/// <summary>
		/// First deletes each question's answer that was stored under this room's
		/// SECTION=sectionTag filter. It then deletes the SECTION answer itself using the standard
		/// X/SOLDEFEN filter without the section pair.
		/// </summary>
		public void ClearRoomSection(string sectionTag, int qs, [NotNull]XVRoomDoc room)
		{
			ABPair pair1 = new ABPair(new ABQuestion("X"), new ABAnswer(0));
			ABPair pair2 = new ABPair(new ABQuestion("SOLDEFEN"), new ABAnswer(0.0));
			ABPair pair3 = new ABPair(new ABQuestion("SECTION"), new ABAnswer(sectionTag));
			ABPairSet filter = new ABPairSet();
			filter.AddPairToTail(pair1);
			filter.AddPairToTail(pair2);
			filter.AddPairToTail(pair3);
			filter.HandlerPair = filter.Head;
			filter.ResetWorkingHandler();

			Questions questions = this.GetQuestions(qs);
			int size = questions.Count;
			for (int i = 0; i < size; i++)
			{
				string tag = questions[i].Tag;
				room.XpertVars.DeleteAnswer(filter, new ABQuestion(tag));
			}
			
			// delete the answer for the tag from file = sectionTag
			pair1 = new ABPair(new ABQuestion("X"), new ABAnswer(0));
			pair2 = new ABPair(new ABQuestion("SOLDEFEN"), new ABAnswer(0.0));
			ABPair filterPair = new ABPair(new ABQuestion("SECTION"), new ABAnswer(sectionTag));
			filter = new ABPairSet();
			filter.AddPairToTail(pair1);
			filter.AddPairToTail(pair2);
			filter.HandlerPair = filter.Head;
			filter.ResetWorkingHandler();
			room.XpertVars.DeleteAnswer(filter, filterPair.Question);
		}

		public bool IsMinimalFinishQualityTag(string tag)
		{
			return (tag == XVData.QUALITY_TAG_MINIMAL_FINISH);
		}

		public bool IsUnknownQualityTag(string tag)
		{
			return (tag == "U");
		}

		public virtual bool IsAllowedGrpType(int grpType)
		{
			return true;
		}

		/// <summary>
		/// Temporarily swaps in the given purpose, refills the heating section's dynamic questions
		/// from the item hierarchy, and counts them. The original purpose is then restored. The
		/// second argument is false for the temporary value and true when the original is put back.
		/// </summary>
		public bool HeatingApplies(string purpose, PriceList pl)
		{
			// Determine if Heating applies to the property use
			int HASectionID = this.HASection;
			string tag = this.GetQuestionSectionTag(HASectionID);
			string orig = this.PurposeOrUse;
			this.PutPurposeOrUse(purpose, false);

			this.FillQuestionsForQuestionSectionFromItemHierarchy(pl, ref tag);
			Questions questions = this.GetQuestions(HASectionID, true);
			int q = questions.Count;
			this.PutPurposeOrUse(orig, true);
			return (q > 0);
		}

		/// <summary>
		/// Same temporary-purpose technique as HeatingApplies, applied to the combination section.
		/// </summary>
		public bool CombinationApplies(string purpose, PriceList pl)
		{
			// Determine if Combination applies to the property use
			int HCSectionID = this.HCSection;
			string tag = this.GetQuestionSectionTag(HCSectionID);
			string purposeToStore = this.PurposeOrUse;
			this.PutPurposeOrUse(purpose, false);

			this.FillQuestionsForQuestionSectionFromItemHierarchy(pl, ref tag);
			Questions questions = this.GetQuestions(HCSectionID, true);
			int size = questions.Count;
			this.PutPurposeOrUse(purposeToStore, true);
			return size > 0;
		}
		/// <summary>
		/// Temporarily puts the secondary occupancy's unfinished flag and ESO item info onto the
		/// main estimate, runs the purpose-based check, and then restores the flag. It also assigns
		/// back the tree object that was built from XpertVars before the ESO section was cleared.
		/// </summary>
		public bool CombinationApplies([NotNull]XVSecondaryOccupancyDoc secOcc, PriceList pl)
		{
			// Determine if Combination applies to the property use
			// on the secondary occupancy
			bool initialUnfinished = this.Unfinished;
			bool unfinished = secOcc.Unfinished;
			this.PutUnfinished(unfinished, false);

			// Constructed before ClearQuestionSection and
			// SaveSecondaryOccupancyQuestionSectionItemInfo change the current tree, and assigned
			// back to Info.XpertVars at the end.
			ABSymbolTree3Doc tempXV = new ABSymbolTree3Doc(((ProjectDoc)this.EstData).Info.XpertVars);
			ABSymbolTree3Doc currentXpertVars = ((ProjectDoc)this.EstData).Info.XpertVars;
			int eso = this.ESOSection;
			string tag = this.GetQuestionSectionTag(eso);
			this.ClearQuestionSection(currentXpertVars, eso, tag);
			this.SaveSecondaryOccupancyQuestionSectionItemInfo(currentXpertVars, secOcc.ESOItemsInfo, tag);
			bool result = this.CombinationApplies(secOcc.PurposeTag, pl);

			this.PutUnfinished(initialUnfinished, false);
			((ProjectDoc)this.EstData).Info.XpertVars = tempXV;

			return result;
		}

		//////////////////////////////////////////////////////////////////////////
		private static bool IncludeGrpInManHomeArchFees(string group)
		{
			//ArchFee is applied whenever the Grp type is not ADDTL, FND, MH or FB.
			bool include = ((!string.Equals(group, "ADDTL")) && (!string.Equals(group, "FND")) && (!string.Equals(group, "MH")) && (!string.Equals(group, "FB")));
			return include;
		}
		public virtual bool IsSquareFootageUse()
		{ //sfRateCalc
			return false;
		}


		protected virtual double GetSfForSfRateCalc()
		{
			return 0;
		}

		/// <summary>
		/// Only the first three entries of xvDataDeckShapes are searched, and the matching index is
		/// cast to DeckShape. An unknown tag shows an error box and falls back to Rectangle.
		/// </summary>
		public DeckShape LookupDeckShapeTag(string tag, string path)
		{
			for (int i = 0; i < 3; i++)
			{
				if (string.Equals(xvDataDeckShapes[i], tag))
				{
					return (DeckShape)i;
				}
			}

			OnShowErrorBox(XVRS.UNKNOWN_DECK_SHAPE_TAG_0_IN_1(tag, path));
			return DeckShape.Rectangle;
		}

		/// <summary>
		/// Reads lines until one whose variable is not COMMENT and splits it into a trimmed,
		/// upper-cased variable and an untouched value. Returns false with sts still true when
		/// ParseLine runs out of input, and false with sts false when a line has no delimiter.
		/// </summary>
		public bool ParseCommand(out string var, out string value, ref int curPos, out bool sts, string data, string path, string name)
		{
			string line = string.Empty;
			var = "";
			value = "";
			sts = true;
			do
			{
				if (!ParseLine(ref line, ref curPos, data))
				{
					return false;
				}

				int pos;
				// '=' takes priority over '+' and '*', and only its first occurrence splits, so
				// "A=B=C" gives var "A" and value "B=C".
				if ((pos = line.IndexOf('=')) != -1)
				{
					// two cases a=b or a=
					var = line.Substring(0, pos);
					value = line.Substring(pos + 1);
				}
				else
				{
					int plusPos = line.IndexOf('+');
					int starPos = line.IndexOf('*');
					if (plusPos != -1 && starPos != -1)
					{
						// When both operators appear, the earlier one splits and stays on the
						// variable. Example: "QTY*2+1" gives var "QTY*" and value "2+1".
						if (plusPos < starPos)
						{
							var = line.Substring(0, plusPos) + '+';
							value = line.Substring(plusPos + 1);
						}
						else
						{// starPos < plusPos
							var = line.Substring(0, starPos) + '*';
							value = line.Substring(starPos + 1);
						}
					}
					else
					{
						if (plusPos != -1)
						{
							var = line.Substring(0, plusPos) + '+';
							value = line.Substring(plusPos + 1);
						}
						else if (starPos != -1)
						{
							var = line.Substring(0, starPos) + '*';
							value = line.Substring(starPos + 1);
						}
						else
						{
							sts = false;
							OnShowErrorBox(XVRS.DELIMITER_MISSING_IN_IH_IN_0SLASHSLASH1(path, name));
							return false;
						}
					}
				}

				var = var.Trim();
				var = var.ToUpper();

			} while (var == "COMMENT");

			return true;
		}

		/// <summary>
		/// Splits "VAR = a, b" into the upper-cased variable and comma-separated, trimmed,
		/// upper-cased pieces appended to equPieces, which is not cleared first. A leading '!' sets
		/// not. Example: "use = !res, com" gives var "USE", not true and pieces "RES" and "COM".
		/// Returns false without touching the outputs when there is no '='.
		/// </summary>
		protected static bool ParseConditionalPart([NotNull]string part, ref string var, [NotNull]List<string> equPieces, ref bool not)
		{
			int pos = part.IndexOf('=');
			if (pos == -1)
			{
				return false;
			}

			var = part.Substring(0, pos);
			var = var.Trim();
			var = var.ToUpper();

			string right = part.Substring(pos + 1);
			right = right.Trim();
			right = right.ToUpper();
			// An empty right-hand side, as in "A=", yields a single empty piece.
			not = (right.Length > 0 && right[0] == '!');
			if (not)
			{
				right = right.Substring(1);
			}

			// need to break the rest up by commas
			while ((pos = right.IndexOf(',')) != -1)
			{
				string piece = right.Substring(0, pos);
				piece = piece.Trim();
				equPieces.Add(piece);
				right = right.Substring(pos + 1);
			}

			right = right.Trim();
			equPieces.Add(right);

			return true;
		}

		/// <summary>
		/// Parses one range spec starting at newPos: "&lt;5" gives 0..4, "-5" gives 0..5, "&gt;5"
		/// gives 6..Int32.MaxValue, "5" gives 5..5, "2-200" gives 2..200, and "2-" gives
		/// 2..Int32.MaxValue. newPos moves only on success, and curLine is never changed.
		/// </summary>
		protected static bool ParseIntegerRange(out int lo, out int hi, ref int newPos, [NotNull]ref string curLine)
		{
			lo = 0;
			hi = 0;

			int p = newPos;
			string line = curLine;

			int sz = curLine.Length;

			// skip white space
			while (p < sz && Char.IsWhiteSpace(line[p]))
			{
				p++;
			}
			// An empty line, or one holding only white space after the position, fails without
			// moving newPos.
			if (p >= sz)
			{
				return false;
			}

			char c = line[p];

			// there is some type of specification here
			if (c == '<')
			{
				p++;
				int val = 0;
				if (ParseInteger(ref val, ref p, curLine))
				{
					lo = 0;
					hi = val - 1;
					newPos = p;
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (c == '-')
			{
				p++;
				int val = 0;
				if (ParseInteger(ref val, ref p, curLine))
				{
					lo = 0;
					hi = val;
					newPos = p;
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (c == '>')
			{
				p++;
				int val = 0;
				if (ParseInteger(ref val, ref p, curLine))
				{
					lo = val + 1;
					hi = Int32.MaxValue;
					newPos = p;
					return true;
				}
				else
				{
					return false;
				}
			}

			// get a number
			int numb = 0;
			if (ParseInteger(ref numb, ref p, curLine))
			{
				lo = numb;
				hi = numb;

				// skip white space
				while (p < sz && Char.IsWhiteSpace(line[p]))
				{
					p++;
				}
				// A dash after the first number opens an upper bound. hi is set to the maximum
				// first, so a dash with no number after it leaves the range open-ended.
				if (p < sz && line[p] == '-')
				{// allow for a 2-200 kind of spec.
					hi = Int32.MaxValue;
					p++;
					while (p < sz && Char.IsWhiteSpace(line[p]))
					{
						p++;
					}
					if (p < sz && ParseInteger(ref numb, ref p, curLine))
					{
						hi = numb;
					}
				}

				newPos = p;
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Same spec forms as ParseIntegerRange, but the exclusive '&lt;' and '&gt;' bounds are
		/// moved by one unit in the last decimal place that ParseDouble reports through precision.
		/// Example: if "2.5" reports precision 1, then "&lt;2.5" gives hi 2.4 and "&gt;2.5" gives
		/// lo 2.6.
		/// </summary>
		protected static bool ParseDoubleRange(out double lo, out double hi, ref int newPos, ref string curLine)
		{
			lo = 0;
			hi = 0;

			int p = newPos;
			string line = curLine;

			int sz = curLine.Length;

			// skip white space
			while (p < sz && Char.IsWhiteSpace(line[p]))
			{
				p++;
			}
			if (p >= sz)
			{
				return false;
			}

			int precision;
			char c = line[p];

			// there is some type of specification here
			if (c == '<')
			{
				p++;
				double val = 0;
				precision = 0;
				if (ParseDouble(ref val, ref precision, ref p, curLine))
				{
					lo = 0;
					hi = val - 1 / (Math.Pow(10, precision));   // subtract 1 from the first decimal place
					newPos = p;
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (c == '-')
			{
				p++;
				double val = 0;
				precision = 0;
				if (ParseDouble(ref val, ref precision, ref p, curLine))
				{
					lo = 0;
					hi = val;
					newPos = p;
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (c == '>')
			{
				p++;
				double val = 0;
				precision = 0;
				if (ParseDouble(ref val, ref precision, ref p, curLine))
				{
					lo = val + 1 / (Math.Pow(10, precision));  // add 1 to the first decimal place
					hi = Double.MaxValue;
					newPos = p;
					return true;
				}
				else
				{
					return false;
				}
			}

			// get a number
			double paNumb = 0.0;
			// precision is reset before each ParseDouble call, so the value from one number never
			// carries over to the next.
			precision = 0;

			if (ParseDouble(ref paNumb, ref precision, ref p, curLine))
			{
				lo = paNumb;
				hi = paNumb;

				// skip white space
				while (p < sz && Char.IsWhiteSpace(line[p]))
				{
					p++;
				}
				if (p < sz && line[p] == '-')
				{// allow for a 2-200 kind of spec.
					hi = Double.MaxValue;
					p++;
					while (p < sz && Char.IsWhiteSpace(line[p]))
					{
						p++;
					}
					precision = 0;
					if (p < sz && ParseDouble(ref paNumb, ref precision, ref p, curLine))
					{
						hi = paNumb;
					}
				}

				newPos = p;
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
