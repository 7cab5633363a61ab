/*
 * Builds report text and enumeration answers for secondary occupancies, commercial features and
 * cost breakdowns. The string builders walk an item-info collection, keep only entries with a
 * positive value and join them as comma-separated "N% description" or "N description" strings. The
 * Load methods append named groups to shared parallel name and text lists that the enumerators
 * later count. LoadCostBreakdowns reads the cost breakdown entries from the project's XpertVars
 * once and splits them into parallel description and amount lists by section prefix. The
 * GetNextValue methods load those lists and hand back enumeration indices, which
 * GetValueFromCostBreakdowns turns into a description or an amount.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Core.Rpt.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.Rpt.XVAB
{

/**	ApplicationWide Class: XVAB

	<p>Factory Class (AnswerBase): XVAB for XpertValuation AB Question support</p>
	
	<p><b>Question IDs:</b>This class will handle answering certain question categories of questions, denoted by the ID field.</p>
	*/

public partial class XVAB:AnswerBase
{
	/// <summary>
	/// Attached occupancies get the attached-building label plus their position among the attached
	/// occupancies only, found by matching Number. For example, with occupancies attached,
	/// detached, attached(Number 7), the third one gets " 2:". If no Number matches, the label has
	/// no position; non-attached occupancies get the built-in label.
	/// </summary>
	private static string GetAttachedBuiltInString(XVSecondaryOccupanciesDoc secondaryOccupancies, XVSecondaryOccupancyDoc secondaryOccupancy)
	{
		string builtIn;
		if (secondaryOccupancy.Attached == true) 
		{
			builtIn = XVRS.ATTACHED_BUILDING_;

			// One scratch document is refilled by Get on each pass instead of allocating one per
			// occupancy.
			XVSecondaryOccupancyDoc secondaryOccupancyTest = new XVSecondaryOccupancyDoc();
			int attachedCount = 0;
			int resSecOccNumMax = secondaryOccupancies.GetCount(); 
			for (int resSecOccNumIdx = 0; resSecOccNumIdx < resSecOccNumMax; resSecOccNumIdx++) 
			{
				secondaryOccupancies.Get(resSecOccNumIdx, secondaryOccupancyTest);
   
				if (secondaryOccupancyTest.Attached == true) 
				{
					attachedCount++;
					if (secondaryOccupancyTest.Number == secondaryOccupancy.Number) 
					{
						builtIn = builtIn + " " + attachedCount.ToString() + ":";
						break;
					}
				}
			}
		}
		else
		{
			builtIn = XVRS.BUILT_IN_AB;
		}
		return builtIn;
		
	}
	
	/// <summary>
	/// Does a linear search of the roof-type items for the first whose Tag equals the occupancy's
	/// RoofTypeTag and returns its translated Desc. An empty tag or no match gives an empty string.
	/// </summary>
	private string GetSecondaryRoofTypeDescription(XVSecondaryOccupancyDoc secondaryOccupancy)
	{
		string roofTypeDescription = "";

		// get the section and define item info doc
		XVRoItemsInfoDoc sectionRoItemsInfo = secondaryOccupancy.ROItemsInfo;
		XVQuestionSectionItemInfoDoc itemInfo = sectionRoItemsInfo.CreateItemInfoDoc();

		// get this secondary's item tag; if there is no tag, just return desc (empty)
		string roTag = secondaryOccupancy.RoofTypeTag;
		if (roTag.Length > 0  &&  sectionRoItemsInfo.GetFirst(itemInfo) == true) 
		{
			// GetNext is given the same document as source and target, so the cursor advances in
			// place.
			do
			{
				if (itemInfo.Tag == roTag)
				{
					roofTypeDescription = Translate(itemInfo.Desc);
					break;
				}
			} while (sectionRoItemsInfo.GetNext(itemInfo, itemInfo) == true);
		}
		return roofTypeDescription;
	}
	/// <summary>
	/// Lists roof materials with a positive percent in collection order, for example "60% A, 40%
	/// B". Items at zero or below are skipped, so an empty string means nothing was set.
	/// </summary>
	private string GetSecondaryRoofMaterial(XVSecondaryOccupancyDoc secondaryOccupancy)
	{
		XVRcItemsInfoDoc sectionRcItemsInfo = secondaryOccupancy.RCItemsInfo;
		XVQuestionSectionItemInfoDoc itemInfo = sectionRcItemsInfo.CreateItemInfoDoc();
		
		string listString = "";
		// now that we're in the section, go thru and print them out
		if (sectionRcItemsInfo.GetFirst(itemInfo) == true) 
		{
			do 
			{
				double percent = itemInfo.Percent;
				if (percent > 0) 
				{
					if (listString.Length > 0)
						listString = listString + ", ";
					string itemDesc = Translate(itemInfo.Desc);
					listString = listString + percent + "% " + itemDesc;
				}
			} while (sectionRcItemsInfo.GetNext(itemInfo, itemInfo) == true);
		}
		return listString;
	}
	/// <summary>
	/// Same positive-percent list pattern as the roof material list, applied to the exterior wall
	/// finish items.
	/// </summary>
	private string GetSecondaryExteriorWallFinish(XVSecondaryOccupancyDoc secondaryOccupancy)
	{
		XVEwfItemsInfoDoc sectionEwfItemsInfo = secondaryOccupancy.EWFItemsInfo;
		XVQuestionSectionItemInfoDoc itemInfo = sectionEwfItemsInfo.CreateItemInfoDoc();
		
		string listString = "";
		// now that we're in the section, go thru and print them out
		if (sectionEwfItemsInfo.GetFirst(itemInfo) == true) 
		{
			do 
			{
				double percent = itemInfo.Percent;
				if (percent > 0) 
				{
					if (listString.Length > 0)
						listString = listString + ", ";
					string itemDesc = Translate(itemInfo.Desc);
					listString = listString + percent + "% " + itemDesc;
				}
			} while (sectionEwfItemsInfo.GetNext(itemInfo, itemInfo) == true);
		}
		return listString;
	}
	/// <summary>
	/// Same positive-percent list pattern, applied to the roof system items.
	/// </summary>
	private string GetSecondaryRoofSystem(XVSecondaryOccupancyDoc secondaryOccupancy)
	{
		XVRfsItemsInfoDoc rfsItemsInfo = secondaryOccupancy.RFSItemsInfo;
		XVQuestionSectionItemInfoDoc tagInfo = rfsItemsInfo.CreateItemInfoDoc();
		
		
		string listString = "";
		// now that we're in the section, go thru and print them out
		if (rfsItemsInfo.GetFirst(tagInfo) == true) 
		{
			do 
			{
				double percent = tagInfo.Percent;
				if (percent > 0) 
				{
					if (listString.Length > 0)
						listString = listString + ", ";
					string itemDesc = Translate(tagInfo.Desc);
					listString = listString + percent + "% " + itemDesc;
				}
			} while (rfsItemsInfo.GetNext(tagInfo, tagInfo) == true);
		}
		return listString;
	}
	/// <summary>
	/// Same positive-percent list pattern, applied to the floor system items.
	/// </summary>
	private string GetSecondaryFloorSystem(XVSecondaryOccupancyDoc secondaryOccupancy)
	{
		XVFsItemsInfoDoc fsItemsInfo = secondaryOccupancy.FSItemsInfo;
		XVQuestionSectionItemInfoDoc tagInfo = fsItemsInfo.CreateItemInfoDoc();
		
		string listString = "";
		// now that we're in the section, go thru and print them out
		if (fsItemsInfo.GetFirst(tagInfo) == true) 
		{
			do 
			{
				double percent = tagInfo.Percent;
				if (percent > 0) 
				{
					if (listString.Length > 0)
						listString = listString + ", ";
					string itemDesc = Translate(tagInfo.Desc);
					listString = listString + percent + "% " + itemDesc;
				}
			} while (fsItemsInfo.GetNext(tagInfo, tagInfo) == true);
		}
		return listString;
	}
	/// <summary>
	/// Passes each common-space fixture item to the shared body with an empty section, so every
	/// item resolves its group name through a lookup rather than reusing the previous one.
	/// </summary>
	private void LoadSecondaryCommercialCommonFixtures(XVSecondaryOccupancyDoc secondaryOccupancy)
	{		
		// get the section and define item info doc
		XVCSFItemsInfoDoc commonSpaceFixtures = secondaryOccupancy.CSFItemsInfo;
		XVQuestionSectionItemInfoDoc itemInfo = commonSpaceFixtures.CreateItemInfoDoc();
		
		if (commonSpaceFixtures.GetFirst(itemInfo) == true) 
		{
			do
			{
				LoadSecondaryCommonFixturesWhileBody(itemInfo, "");
			} while (commonSpaceFixtures.GetNext(itemInfo, itemInfo) == true);
		}
	}
	/// <summary>
	/// Appends one fixture to the secondary other-features group named by its translated Section,
	/// creating the group if needed. Items with no positive value or no description are dropped.
	/// ReportDesc is preferred over Desc.
	/// </summary>
	private void LoadSecondaryCommonFixturesWhileBody(XVQuestionSectionItemInfoDoc itemInfo, string section)
	{
		double percent = itemInfo.Percent;
		// ignore if undefined
		if (percent <= 0)
			return;

		string itemDesc;
		if (itemInfo.ReportDesc.Length > 0)
		{
			itemDesc = Translate(itemInfo.ReportDesc);
		}
		else
		{
			itemDesc = Translate(itemInfo.Desc);
		}

		// ignore if no desc
		if (itemDesc.Length == 0)
			return;
		
		// get the section
		int index = -1;
		// An empty section always forces a lookup; a section with no translation falls back to the
		// other-features group name.
		if (section != itemInfo.Section  ||  section.Length == 0)
		{
			section = Translate(itemInfo.Section);
			if (section.Length <= 0)
			{
				section = XVRS.OTHER_FEATURES;
			}
			index = _secondaryOtherFeaturesName.IndexOf(section);
		}

		string list;
		
		if (index < 0)
		{
			// A new group starts with empty text, so its first item gets no leading separator, and
			// the name and text lists stay the same length.
			list = string.Empty;
			_secondaryOtherFeaturesName.Add(section);
			_secondaryOtherFeaturesList.Add(list);
			index = _secondaryOtherFeaturesName.Count - 1;
		}
		else
		{
			list = _secondaryOtherFeaturesList[index];
			// An existing group already holds at least one item, so the separator goes on before
			// the new text.
			list = list + ", ";
		}
		
		// if the item type is percentage, show as such
		if (itemInfo.ItemType == "PERCENT")
			list = list + percent + "% " + itemDesc;
		else
			list = list + percent + " " + itemDesc;
		
		// The index stays valid because both lists grow only together.
		_secondaryOtherFeaturesList[index] = list;
	}

	/// <summary>
	/// For each tag returned by the question filter, reads the tag's numeric answer under the
	/// section filter and, if it is positive, appends "number designator description" to the
	/// other-features group named by the nameTag answer. For example, tag A = 3 of count type and
	/// tag B = 50 of percent type, both in group S, give "3 DescA, 50% DescB" for S.
	/// </summary>
	private void LoadSection(string sectionFilterTag, string nameTag, string defaultItemType)
	{
		int index = -1;
		string section = "";

		// get value booster filters
		ABPairSet qFilter = GetQuestionSectionFilter(sectionFilterTag);
		ABPairSet sectionFilter = GetSectionFilter(sectionFilterTag);
		
		// Both variables refer to the same XpertVars tree; one is used for tag enumeration and the
		// other for the answer lookups.
		ABSymbolTree3Doc project = ((ProjectDoc)_estData).Info.XpertVars;
		ABSymbolTree3Doc xVars = ((ProjectDoc)_estData).Info.XpertVars;
		
		ABPair tagPair = new ABPair("TAG", "");

		int qIdx = 0;
		// Enumeration stops at the first index for which GetIndexedAnswer returns false.
		while(project.GetIndexedAnswer(qFilter, qIdx, tagPair) == true)
		{
			string tag = tagPair.Answer.GetString();
			
			ABPair filterPair = new ABPair(tag, 0);
			if (xVars.GetAnswer(sectionFilter, filterPair) == true)
			{
				bool isNumberType = false;
				// Only Int32 or Double answers are treated as counts; any other answer type is
				// skipped.
				if (filterPair.Answer.Answer is Int32	||  filterPair.Answer.Answer is Double)
					isNumberType = true;

				if (isNumberType)
				{
					int number = filterPair.Answer.GetInt();
					if (number > 0)
					{
						string description = "";
						string reportDescription = "";
						string itemType = "";

						// Copies the question filter and adds this tag, so DESC, REPORT_DESC, TYPE
						// and the section name are read for this item only.
						ABPairSet fullFilter = new ABPairSet(qFilter);
						fullFilter.AddPairToTail(tagPair);
						ABPair descPair = new ABPair("DESC", 0);
						ABPair rDescPair = new ABPair("REPORT_DESC", 0);
						ABPair typePair = new ABPair("TYPE", 0);
						if (xVars.GetAnswer(fullFilter, rDescPair) == true)
						{
							reportDescription = Translate(rDescPair.Answer.GetString());
						}
						if (xVars.GetAnswer(fullFilter, descPair) == true)
						{
							description = Translate(descPair.Answer.GetString());
						}
						if (xVars.GetAnswer(fullFilter, typePair) == true)
						{
							itemType = typePair.Answer.GetString();
						}
						// get the section
						string tempName;
						ABPair sectionPair = new ABPair(nameTag, 0);
						if (xVars.GetAnswer(fullFilter, sectionPair)  ==  true) 
						{
							tempName = Translate(sectionPair.Answer.GetString());
						}
						else
						{
							tempName = XVRS.OTHER_FEATURES;
						}

						// Section and index carry over between iterations, so consecutive items in
						// the same group skip the IndexOf search.
						if (tempName != section)
						{
							section = tempName;
							index = _otherFeaturesName.IndexOf(tempName);
						}

						string list = "";

						if (index < 0)
						{
							_otherFeaturesName.Add(tempName);
							_otherFeaturesList.Add(list);
							index = _otherFeaturesName.Count - 1;
						}
						else
						{
							list = _otherFeaturesList[index];
							list = list + ", ";
						}

						string itemDesignator = " ";
						if (itemType.Length == 0)
							itemType = defaultItemType;
						// Here the type match ignores case and falls back to defaultItemType,
						// unlike the exact "PERCENT" match used for secondary items.
						if (String.Compare(itemType, "percent", true) == 0)
							itemDesignator = "% ";

						if (reportDescription.Length > 0)
						{
							list = list + number + itemDesignator + reportDescription;
						}
						else
						{
							list = list + number + itemDesignator + description;
						}
						
						_otherFeaturesList[index] = list;
					}		
				}
			}
			
			qIdx++;
		}
	}

	/// <summary>
	/// Adds one entry per balcony with a fixed count, material, size and railing layout. Benches,
	/// staircases and other items are each collapsed into a single entry, which is added only when
	/// at least one item has a translated description. Names and texts are appended in pairs, so
	/// the two lists stay aligned.
	/// </summary>
	private void LoadCommercialBalconies(XVBalconiesDoc balconies, ref List<string> nameList, ref List<string> listList)
	{
		string descGroup;
		string descList;

		XVBalconyInfosDoc balconyInfos = balconies.Infos;
		XVBalconyInfoDoc balconyInfo;
		if (balconyInfos.GetFirst(out balconyInfo))
		{
			do
			{
				descGroup = XVRS.EXTERIOR_BALCONY;
				descList = balconyInfo.Value + " " + XVRS.BALCONYIES + ", ";
				descList = descList + XVRS.MATERIALCOLON + " " + Translate(balconyInfo.MaterialDesc) + ", ";
				descList = descList + XVRS.SIZECOLON+ " " + Translate(balconyInfo.SizeDesc) + ", ";
				descList = descList + XVRS.RAILING_WALL_TYPECOLON + " " + Translate(balconyInfo.RailingDesc);
				
				nameList.Add(descGroup);
				listList.Add(descList);
			}
			while (balconyInfos.GetNext(ref balconyInfo));

		}
		XVBalconyBuiltInBenchesDoc builtInBenches = balconies.BuiltInBenches;
		// Resets the shared text buffer so bench text does not start with the last balcony
		// description.
		descList = string.Empty;
		XVBalconyBuiltInBenchDoc bench;
		if (builtInBenches.GetFirst(out bench))
		{
			string desc;
			do
			{
				desc = Translate(bench.Desc);
				if (desc.Length > 0)
				{
					if (descList.Length > 0)
					{
						descList = descList + ", ";
					}
					descList = descList + bench.Value + " " + desc;
				}
			}
			while (builtInBenches.GetNext(ref bench));
		}
		if (descList.Length > 0)
		{
			descGroup = XVRS.LINEAR_LENGTH_OF_BUILT_IN_BENCHES_FOR_ALL_BALCONIES;
			
			nameList.Add(descGroup);
			listList.Add(descList);
		}

		XVBalconyStaircasesDoc staircases = balconies.Staircases; 
		// Resets the buffer again so staircase text is kept apart from bench text.
		descList = "";
		XVBalconyStaircaseDoc staircase;
		if (staircases.GetFirst(out staircase))
		{
			string desc;
			do
			{
				desc = Translate(staircase.Desc);
				if (desc.Length > 0)
				{
					if (descList.Length > 0)
					{
						descList = descList + ", ";
					}
					descList = descList + staircase.Value + " " + desc;
				}
			}
			while (staircases.GetNext(ref staircase));
		}
		if (descList.Length > 0)
		{
			descGroup = XVRS.BALCONY_STAIRCASES_FOR_ALL_BALCONIES;
			
			nameList.Add(descGroup);
			listList.Add(descList);
		}
		
		XVBalconyOthersDoc balconyOthers = balconies.Others;
		// Resets the buffer so the other-items entry holds only its own items.
		descList = "";
		XVBalconyOtherDoc balconyOther;
		if (balconyOthers.GetFirst(out balconyOther))
		{
			string desc;
			do
			{
				desc = Translate(balconyOther.Desc);
				if (desc.Length > 0)
				{
					if (descList.Length > 0)
					{
						descList = descList + ", ";
					}
					descList = descList + balconyOther.Value + " " + desc;
				}
			}
			while (balconyOthers.GetNext(ref balconyOther));
		}
		if (descList.Length > 0)
		{
			descGroup = XVRS.BALCONY_OTHER;
			
			nameList.Add(descGroup);
			listList.Add(descList);
		}
		
	}
	
	/// <summary>
	/// Builds one secondary other-features entry from the HC items. The group name comes from the
	/// first item's Group, and the entry is added only if at least one item has a positive value.
	/// The "PERCENT" type match is case-sensitive.
	/// </summary>
	private void LoadSecondaryCommercialHC(XVSecondaryOccupancyDoc secondaryOccupancy)
	{
		XVHCItemsInfoDoc hcItemsInfo = secondaryOccupancy.HCItemsInfo;
		XVQuestionSectionItemInfoDoc itemInfo = hcItemsInfo.CreateItemInfoDoc();
		
		string listName = "";
		string listList = "";
		if (hcItemsInfo.GetFirst(itemInfo) == true) 
		{
			listName = Translate(itemInfo.Group);
			do
			{
				double doubleVal = itemInfo.Percent;
				if (doubleVal > 0) 
				{
					if (listList.Length > 0)
						listList = listList + ", ";
					string reportDesc;
					if (itemInfo.ReportDesc.Length > 0)
					{
						reportDesc = Translate(itemInfo.ReportDesc);
					}
					else
					{
						reportDesc = Translate(itemInfo.Desc);
					}
					if (itemInfo.ItemType == "PERCENT")
						listList = listList + doubleVal + "% " + reportDesc;
					else
						listList = listList + doubleVal + " " + reportDesc;

				}
			} while (hcItemsInfo.GetNext(itemInfo, itemInfo) == true);
		}

		if (listList.Length > 0)
		{
			_secondaryOtherFeaturesName.Add(listName);
			_secondaryOtherFeaturesList.Add(listList);
		}
	}
	/// <summary>
	/// Same single-entry pattern as the HC items, applied to the fireplace items; the group name
	/// comes from the first item.
	/// </summary>
	private void LoadSecondaryFireplaces(XVSecondaryOccupancyDoc secondaryOccupancy)
	{
		XVFPItemsInfoDoc fpItemsInfo = secondaryOccupancy.FPItemsInfo;
		XVQuestionSectionItemInfoDoc itemInfo = fpItemsInfo.CreateItemInfoDoc();
		
		string listName = "";
		string listList = "";
		if (fpItemsInfo.GetFirst(itemInfo) == true) 
		{
			listName = Translate(itemInfo.Group);
			do
			{
				double doubleVal = itemInfo.Percent;
				if (doubleVal > 0) 
				{
					if (listList.Length > 0)
						listList = listList + ", ";
					string reportDesc;
					if (itemInfo.ReportDesc.Length > 0)
					{
						reportDesc = Translate(itemInfo.ReportDesc);
					}
					else
					{
						reportDesc = Translate(itemInfo.Desc);
					}
					if (itemInfo.ItemType == "PERCENT")
						listList = listList + doubleVal + "% " + reportDesc;
					else
						listList = listList + doubleVal + " " + reportDesc;

				}
			} while (fpItemsInfo.GetNext(itemInfo, itemInfo) == true);
		}

		if (listList.Length > 0)
		{
			_secondaryOtherFeaturesName.Add(listName);
			_secondaryOtherFeaturesList.Add(listList);
		}
	}

	/// <summary>
	/// Loads the cost breakdowns once; a non-null description list marks that loading is done. Each
	/// entry with a positive AMOUNT goes into the full lists and into exactly one category list,
	/// chosen by the section tag prefix. Entries with zero or missing amounts are left out of every
	/// list.
	/// </summary>
	private void LoadCostBreakdowns()
	{
		if (_costBreakdownsDesc != null)
			return;

		string section;

		ABSymbolTree3Doc project = ((ProjectDoc)_estData).Info.XpertVars;

		// filter
		ABPairSet costBdFilter = GetValuationFilter();
		
		// tag pairs
		ABPair costBdTagPair = new ABPair("COST_BD", 0.0d);
		ABPair desc = new ABPair("DESC", 0);
		ABPair amount = new ABPair("AMOUNT", 0);

		ABPairSet itemFilter;
		int costBdIdx;

		// All ten lists are created before the loop, so the enumerators can count them even when
		// no entries qualify.
		_costBreakdownsDesc = new List<string>();
		_costBreakdownsAmount = new List<double>();
		_costBreakdownsAddtlDesc = new List<string>();
		_costBreakdownsAddtlAmount = new List<double>();
		_costBreakdownsAllElseDesc = new List<string>();
		_costBreakdownsAllElseAmount = new List<double>();
		_costBreakdownsSTFDesc = new List<string>();
		_costBreakdownsSTFAmount = new List<double>();
		_costBreakdownsFEDesc = new List<string>();
		_costBreakdownsFEAmount = new List<double>();

		// because all the pairsets are the same, just increment the index and get the new 'region'
		// until you've exhausted the regions
		costBdIdx = 0;
		while (true == project.GetIndexedAnswer(costBdFilter, costBdIdx, costBdTagPair))
		{
			// The item filter is the valuation filter plus this COST_BD pair, so AMOUNT and DESC
			// are read for this section only.
			itemFilter = new ABPairSet(costBdFilter);
			itemFilter.AddPairToTail(costBdTagPair);

			section = costBdTagPair.Answer.GetString();

			double answer = 0.0;
			if (project.GetAnswer(itemFilter, amount))
			{
				answer = amount.Answer.GetDouble();
			}
			
			if (answer > 0.0)
			{
				
				string description = "";
				if (project.GetAnswer(itemFilter, desc))
				{
					description = Translate(desc.Answer.GetString());
				}
				
				_costBreakdownsDesc.Add(description);
				_costBreakdownsAmount.Add(answer);

				// The structural-features prefix is checked before the features prefix, so a
				// section matching both goes to the STF lists.
				if (section.StartsWith(AGRICULTURAL_STRUCTURAL_FEATURES) == true)
				{
					_costBreakdownsSTFDesc.Add(description);
					_costBreakdownsSTFAmount.Add(answer);
				}
				else if (section.StartsWith(AGRICULTURAL_FEATURES) == true)
				{
					_costBreakdownsFEDesc.Add(description);
					_costBreakdownsFEAmount.Add(answer);
				}
				else if (section.StartsWith("ADDTL") == true)
				{
					_costBreakdownsAddtlDesc.Add(description);
					_costBreakdownsAddtlAmount.Add(answer);
				}
				else
				{
					_costBreakdownsAllElseDesc.Add(description);
					_costBreakdownsAllElseAmount.Add(answer);
				}

			}
			costBdIdx++;
		}
	}

	/// <summary>
	/// Expects exactly one filter pair: the COST_BREAKDOWN question with an Int32 index, as
	/// produced by the enumerators. It returns the description or amount at that index in the full
	/// lists. It does not load the lists itself, so LoadCostBreakdowns must already have run. An
	/// index past the end makes the List indexer throw.
	/// </summary>
	private ABStatus GetValueFromCostBreakdowns(ABPair filter)
	{
		if (filter == null)
			return ABStatus.InvalidAnswer;

		ABPair next = filter.Next;

		if (next != null)
			return ABStatus.InvalidAnswer;

		if (filter.Question.QuestionID !=  (int)ABID.COST_BREAKDOWN)
			return ABStatus.InvalidAnswer;


		if (!(filter.Answer.Answer is Int32))
			return ABStatus.InvalidAnswerType;

		int indexer = filter.Answer.GetInt();

		switch (QuestionID)
		{
			case (ABID.COST_BREAKDOWN_DESC):
			{
				_answer = _costBreakdownsDesc[indexer];
				break;
			}
			case (ABID.COST_BREAKDOWN_AMOUNT):
			{
				_answer = _costBreakdownsAmount[indexer];
				break;
			}

			default:
				return ABStatus.NotHandled;

		}

		return ABStatus.OK;
	}

	/// <summary>
	/// Loads the lists, then returns the enumerator's ItemNum as the answer until it reaches the
	/// full list count. For example, with 3 entries ItemNum 0, 1 and 2 return OK and 3 returns
	/// EndOfList. No further filter pair is accepted.
	/// </summary>
	private ABStatus GetNextValueFromCostBreakdowns(ABPair filter)
	{
		LoadCostBreakdowns();
		if (filter != null)
			return ABStatus.InvalidAnswer;

		if (QuestionID != ABID.COST_BREAKDOWN)
			return ABStatus.InvalidAnswer;

		if (_abEnum.ItemNum >= _costBreakdownsDesc.Count)
			return ABStatus.EndOfList;

		_answer = _abEnum.ItemNum;

		return ABStatus.OK;
	}

	/// <summary>
	/// Counts the catch-all list but accepts the plain COST_BREAKDOWN question.
	/// </summary>
	private ABStatus GetNextValueFromCostBreakdownsAllElse(ABPair filter)
	{
		LoadCostBreakdowns();
		if (filter != null)
			return ABStatus.InvalidAnswer;

		if (QuestionID != ABID.COST_BREAKDOWN)
			return ABStatus.InvalidAnswer;

		if (_abEnum.ItemNum >= _costBreakdownsAllElseDesc.Count)
			return ABStatus.EndOfList;

		_answer = _abEnum.ItemNum;

		return ABStatus.OK;
	}

	/// <summary>
	/// Enumerates the ADDTL category under COST_BREAKDOWN_ADDTL with the same ItemNum scheme.
	/// </summary>
	private ABStatus GetNextValueFromCostBreakdownsAddtl(ABPair filter)
	{
		LoadCostBreakdowns();
		if (filter != null)
			return ABStatus.InvalidAnswer;

		if (QuestionID != ABID.COST_BREAKDOWN_ADDTL)
			return ABStatus.InvalidAnswer;

		if (_abEnum.ItemNum >= _costBreakdownsAddtlDesc.Count)
			return ABStatus.EndOfList;

		_answer = _abEnum.ItemNum;

		return ABStatus.OK;
	}
	/// <summary>
	/// Enumerates the structural-features category under COST_BREAKDOWN_STF.
	/// </summary>
	private ABStatus GetNextValueFromCostBreakdownsSTF(ABPair filter)
	{
		LoadCostBreakdowns();
		if (filter != null)
			return ABStatus.InvalidAnswer;

		if (QuestionID != ABID.COST_BREAKDOWN_STF)
			return ABStatus.InvalidAnswer;

		if (_abEnum.ItemNum >= _costBreakdownsSTFDesc.Count)
			return ABStatus.EndOfList;

		_answer = _abEnum.ItemNum;

		return ABStatus.OK;
	}
	/// <summary>
	/// Enumerates the features category under COST_BREAKDOWN_FE.
	/// </summary>
	private ABStatus GetNextValueFromCostBreakdownsFE(ABPair filter)
	{
		LoadCostBreakdowns();
		if (filter != null)
			return ABStatus.InvalidAnswer;

		if (QuestionID != ABID.COST_BREAKDOWN_FE)
			return ABStatus.InvalidAnswer;

		if (_abEnum.ItemNum >= _costBreakdownsFEDesc.Count)
			return ABStatus.EndOfList;

		_answer = _abEnum.ItemNum;

		return ABStatus.OK;
	}
	/// <summary>
	/// Checks that the first filter pair is the COMMERCIAL_OBJECTS question, then uses its AnswerID
	/// to pick a sub-enumerator and passes on the rest of the filter chain. Any other AnswerID
	/// returns InvalidAnswer.
	/// </summary>
	private ABStatus GetNextValueFromCommercial(ABPair filter)
	{	
		if (filter.Question.QuestionID != (int)ABID.COMMERCIAL_OBJECTS)
			return ABStatus.InvalidAnswer;

		ABPair next = filter.Next;

		switch ((ABID)filter.AnswerID)
		{
			case ABID.COM_MISC_FEATURES:
			{
				return GetNextValueFromCommercialOther(next);
			}

			case ABID.ALIAS_COMMERCIAL_SECONDARY_OCCUPANCY:
			{
				return GetNextValueFromSecondaryOccupancies(next);
			}
			case ABID.ALIAS_ADDITIONAL_COST:
			{
				return GetNextValueFromCostBreakdownsAllElse(next);
			}
			case ABID.ADDITIONAL_FEATURES_COMMERCIAL:
			{
				return GetNextValueFromCostBreakdownsAddtl(next);
			}
			case ABID.AUXILIARY_STR_FOR_COMMERCIAL:
			{
				return GetNextValueFromAuxiliaryStructures(next);
			}
		}

		return ABStatus.InvalidAnswer;

	}
	/// <summary>
	/// Loads the commercial other features, then enumerates the group names by index; the count
	/// comes from the name list, which stays aligned with the text list.
	/// </summary>
	private ABStatus GetNextValueFromCommercialOther(ABPair filter)
	{
		LoadCommercialOtherFeatures();
		
		if (filter != null)
			return ABStatus.InvalidAnswer;
		
		if (QuestionID != ABID.COMMERCIAL_OTHER_FEATURES)
			return ABStatus.InvalidAnswer;
		
		if (_abEnum.ItemNum >= _otherFeaturesName.Count)
			return ABStatus.EndOfList;
		
		_answer = _abEnum.ItemNum;
		
		return ABStatus.OK;
	}

	/// <summary>
	/// Maps the raw top-level basement quality value to its readable form and then translates it.
	/// </summary>
	private string GetBasementQuality()
	{
		string quality = GetTopLevelStringValue(BASEMENT_QUALITY);	
		string basementQualityDescription = GetReadableBasementQuality(quality);
		return Translate(basementQualityDescription);
	}

	/// <summary>
	/// Quality, style, primary profile and purpose differ only in the section tag passed to
	/// GetSingleDescriptionFromSections.
	/// </summary>
	private string GetQuality()
	{
		return GetSingleDescriptionFromSections(null, "Q", true, XVAB.ValueType.Percent);
	}

	private string GetStyle()
	{
		return GetSingleDescriptionFromSections(null, "S", true, XVAB.ValueType.Percent);
	}

	private string GetPrimaryProfile()
	{
		return GetSingleDescriptionFromSections(null, "P", true, XVAB.ValueType.Percent);
	}
	private string GetResidentialPurpose()
	{
		return GetSingleDescriptionFromSections(null, XVAB.PURPOSE_SECTION, true, XVAB.ValueType.Percent);
	}

	/// <summary>
	/// The user total is reported only when the SF_KNOWN flag is positive; otherwise the result is
	/// 0.
	/// </summary>
	private int GetSF()
	{
		string knownTag = SF_KNOWN;
		int known = GetTopLevelIntValue(knownTag);
		if (known > 0)
		{
			string totalSFTag = USER_TOTAL_SF;
			int totalSF = GetTopLevelIntValue(totalSFTag);
			return totalSF;
		}

		return 0;
	}

	/// <summary>
	/// Divides the estimated replacement cost by the square footage and rounds to 2 places. For
	/// example, 250000 / 1800 = 138.888… gives 138.89. A zero cost or zero area returns 0 and
	/// avoids division by zero.
	/// </summary>
	private double GetPricePerFinSF()
	{
		double ric = GetEstimatedReplacementCost();

		if (ric == 0)
			return 0;

		int sf = GetSF();
		if (sf == 0)
			return 0;
		double pricePerFinSF = SysMath.Round(ric/sf , 2);
		return pricePerFinSF;
	}
	/// <summary>
	/// Same calculation as GetPricePerFinSF, using the primary commercial square footage as the
	/// divisor.
	/// </summary>
	private double GetPricePerFinSFCommercial()
	{
		double ric = GetEstimatedReplacementCost();

		if (ric == 0)
			return 0;

		int sf = GetPrimaryCommercialSF();
		if (sf == 0)
			return 0;
		double pricePerFinSF = SysMath.Round(ric/sf , 2);
		return pricePerFinSF;
	}
}
}
