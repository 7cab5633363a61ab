using System;
using Core.Data;
using Core.Data.Estimation;
using Core.Rpt.Data;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using ItemType = Ixrerio.Data.ProjDoc.ItemType;


// ReSharper disable once CheckNamespace
namespace Ixrerio.Rpt.ProjAB
{
	//-------------------------------
	// Class ProjAB
	//-------------------------------
	/// <summary>
	/// Provides a custom Answer Driver on an EstData object.
	/// </summary>
	public partial class ProjAB: AnswerBase, IEstDataAB
	{
		#region Private Methods =================================
		
		/// <summary>
		/// Walks the filter chain for a grouping question. Each GroupingItemNumNotZero link
		/// descends one level and replaces the current group ID. The first other question ID in the
		/// chain decides which enumeration runs. With no filter, the question itself picks the
		/// default enumeration.
		/// </summary>
		private ABStatus GetNextValueFromGrouping([NotNull] ABPair filter, int? covID, int? sublimitID)
		{
			int grpID = 0;
			_currentGroupID = grpID;
			int groupDepth = 0;
			ABPair p = filter.Next;
			while (p != null)
			{
				switch (p.Question.QuestionID)
				{
				case (int)ABID.GROUPING:
					grpID = p.Answer.GetInt();
					_currentGroupID = grpID;
					groupDepth++;
					// Limits the descent to MaxDepth + 1 grouping links, so a malformed chain
					// cannot nest deeper than any grouping can.
					if (groupDepth > Data.ProjDoc.GroupingDoc.MaxDepth + 1)
						return ABStatus.InvalidAnswer;
					p = p.Next;
					continue;
				case (int)ABID.GROUP_PART:
					return GetNextValueFromGroupPart(p, grpID);
				case (int)ABID.SUBROOM:
					return GetNextValueFromSubroom(p, grpID);
				case (int)ABID.AREA_TOTALS:
					return GetNextValueFromGroupingAreaTotals(p, grpID);
				case (int)ABID.ITEM:
					// Items are enumerated only within a selected grouping, so at least one
					// grouping link must come first.
					if (groupDepth == 0)
						return ABStatus.InvalidAnswer;
					if (covID != null)
						return GetNextValueFromGroupingCoverageItem(p, covID.Value, sublimitID, grpID);
					return GetNextValueFromGroupingItem(p, grpID);
				case (int)ABID.XPERT_VARS:
					{
						var varFilter = p.Next;
						// The answer is written into this scratch pair; it is copied to _answer
						// only when the indexed lookup succeeds.
						var pair = new ABPair(_question, new ABAnswer(0));
						GroupingDoc grouping;
						if (!LaborMinimumVirtualizor.Get(grpID, out grouping))
							return ABStatus.Error;
						var xpertVars = grouping.XpertVars;
						if (xpertVars.GetIndexedAnswer(varFilter, _abEnum.ItemNum, pair))
						{
							_answer = pair.Answer.Answer;
							return ABStatus.OK;
						}
						return ABStatus.Error;
					}
				case (int)ABID.COV:
					return GetNextValueFromGroupingCoverage(p, grpID);
				case (int)ABID.COVS_SUBS:
					return GetNextValueFromItemsByGroupingAndCoverageSublimit(grpID, p);
				case (int)ABID.SPLIT_R_R:
					return GetNextValueFromGroupingSplitRR(p, grpID, covID);
				}
				// Any question ID not handled above ends the chain as invalid; later links are not
				// examined.
				return ABStatus.InvalidAnswer;
			}

			// There was no filter. We will use the default Filters as listed in the AnswerValues table for each QuestionID
			switch (QuestionID)
			{
			case ABID.GROUPING:
				// At this point grpID is still 0, so the enumeration starts from the root group.
				return GetNextValueFromGrouping(grpID);
			case ABID.AREA_TOTALS:
				return GetNextValueFromGroupingAreaTotals(p, grpID);
			case ABID.ITEM:
				if (groupDepth == 0)
					return ABStatus.InvalidAnswer;
				if (covID != null)
					return GetNextValueFromGroupingCoverageItem(p, covID.Value, sublimitID, grpID);
				return GetNextValueFromGroupingItem(p, grpID);
			case ABID.SUBROOM:
				return GetNextValueFromSubroom(p, grpID);
			case ABID.COV:
				return GetNextValueFromGroupingCoverage(p, grpID);
			case ABID.COVS_SUBS:
				return GetNextValueFromItemsByGroupingAndCoverageSublimit(grpID, p);
			}

			return ABStatus.InvalidAnswer;
		}

		/// <summary>
		/// Enumerates the children of a parent group by ItemNum. The only case that yields the root
		/// group is ItemNum 0 with no parent (ID 0).
		/// </summary>
		private ABStatus GetNextValueFromGrouping(int parentGrpID)
		{
			if (_abEnum.ItemNum == 0 && parentGrpID == 0)
			{
				_answer = _estData.RootGroup.ID;
				return ABStatus.OK;
			}

			GroupingDoc parentGroup;
			if (!LaborMinimumVirtualizor.Get(parentGrpID, out parentGroup)) return ABStatus.Error;

			GroupingDoc group;
			if (!LaborMinimumVirtualizor.GetGroupNthChild(parentGroup, _abEnum.ItemNum, out group)) return ABStatus.Error;

			_answer = group.ID;
			return ABStatus.OK;
		}

		/// <summary>
		/// With a filter, the filter's answer names the group, and the enumeration moves on to that
		/// group's coverages. Without a filter, a value is produced only for a group with no
		/// children and no next sibling, which is the last leaf of its branch.
		/// </summary>
		private ABStatus GetNextValueFromGroupingAreaTotals(ABPair filter, int grpID)
		{
			if (grpID == 0 && filter == null)
				return ABStatus.Error;

			if (filter != null)
			{
				grpID = filter.Answer.GetInt();
				_currentGroupID = grpID;
				GroupingDoc grouping;
				if (!LaborMinimumVirtualizor.Get(grpID, out grouping)) return ABStatus.Error;
				return GetNextValueFromGroupingCoverage(filter.Next, grpID);
			}

			GroupingDoc group;
			if (!LaborMinimumVirtualizor.Get(grpID, out group)) return ABStatus.Error;

			GroupingDoc child;
			GroupingDoc nextGroup;
			if (!LaborMinimumVirtualizor.GetFirstChild(group, out child) && !LaborMinimumVirtualizor.GetNextSibling(group, out nextGroup))
			{
				// A root group with no children yields itself once, at ItemNum 0.
				if (group.ID == _estData.RootGroup.ID && _abEnum.ItemNum == 0)
				{
					_answer = group.ID;
					return ABStatus.OK;
				}

				GroupingDoc parent;
				if (!LaborMinimumVirtualizor.GetGroupParent(group, out parent))
					return ABStatus.Error;

				// Each further ItemNum climbs one more ancestor, and every ancestor climbed must
				// also be the last among its siblings. For example, ItemNum 2 answers with the
				// great-grandparent of the leaf. The enumeration stops as soon as an ancestor has
				// a next sibling.
				if (_abEnum.ItemNum > 0)
				{
					int count = 1;
					while (true)
					{
						group = parent;
						if (!LaborMinimumVirtualizor.GetGroupParent(group, out parent))
							return ABStatus.Error;

						if (LaborMinimumVirtualizor.GetNextSibling(group, out nextGroup))
							return ABStatus.Error;

						if (count == _abEnum.ItemNum)
							break;

						count++;
					}
				}

				_answer = parent.ID;
				return ABStatus.OK;
			}

			return ABStatus.Error;
		}

		private ABStatus GetNextValueFromGroupPart([NotNull] ABPair filter, int grpID)
		{
			// Verify there is no further filter
			if (filter.Next != null)
				return ABStatus.InvalidAnswer;

			// Verify Group Part ID is valid
			if (QuestionID != ABID.GroupRsmGroupPartIdentifier)
				return ABStatus.InvalidAnswer;

			// Get current list
			GroupInfo currentGroupInfo;
			if (!_projAmounts.GroupList.TryGetValue(grpID, out currentGroupInfo))
				return ABStatus.Error;

			// Get proper list of restored materials
			if (filter.Answer.AllAnswers)
				return GetNextValueFromRestoredMaterial(currentGroupInfo.RoomTotals.RestoredMaterials, currentGroupInfo.GroupTotals.RestoredMaterials);
			switch (filter.Answer.AnswerID)
			{
			case (int) ABID.ROOM:
				return GetNextValueFromRestoredMaterial(currentGroupInfo.RoomTotals.RestoredMaterials, null);
			case (int) ABID.GROUP:
				return GetNextValueFromRestoredMaterial(currentGroupInfo.GroupTotals.RestoredMaterials, null);
			default:
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Yields an index while it is below the length of the longer list. For example, with
		/// counts 3 and 5, indexes 0 to 4 are valid. The caller must resolve each index against the
		/// list that actually holds it.
		/// </summary>
		private ABStatus GetNextValueFromRestoredMaterial([NotNull] RestoredMaterialList list1, RestoredMaterialList list2)
		{
			// Get count and see if we should move on
			int count1 = list1.Count;
			// list2 may be null, in which case only list1 is counted.
			int count2 = list2 == null ? 0 : list2.Count;
			if (_abEnum.ItemNum >= count1 && _abEnum.ItemNum >= count2)
				return ABStatus.Error;

			_answer = _abEnum.ItemNum;
			return ABStatus.OK;
		}

		private ABStatus GetNextValueFromSubroom(ABPair filter, int grpID)
		{
			GroupingDoc m;
			if (!LaborMinimumVirtualizor.Get(grpID, out m)) return ABStatus.Error;

			// Deault 0 filter
			if (filter == null)
			{
				// Count dictates the number of subrooms for a grouping
				int count = 0,
					i = _abEnum.ItemNum;

				// If source is aerial, count the number of non room subnodes as the subrooms
				if (m.Source == GroupingSource.Aerial)
				{
					// For aerial sources, the index moves forward to the next subroom that is a
					// room, with index 0 always accepted. The answer can therefore be larger than
					// ItemNum. For example, if ItemNum is 1 and subrooms 1 and 2 are not rooms,
					// the answer is 3.
					if (CachbrimeRelGrpWithDims(grpID) && _cachedSketchGrpWithDims.Dimensions.Subrooms != null)
					{
						var asubrooms = _cachedSketchGrpWithDims.Dimensions.Subrooms;
						count = asubrooms.Count;
						for ( ; i < count; i++)
						{
							var a = asubrooms[i];
							if (a != null && (a.IsRoom || i == 0))
								break;
						}
						_abEnum.ItemNum = i;
					}
				}
				// Otherwise, count the dims
				else
					count = m.Dim.Count;

				// Count determines loop continuence
				if (i >= count)
				{
					// A group with no dims or subrooms still yields index 0 once, but only when it
					// has no child groups.
					if (i == 0)
					{
						GroupingDoc child;
						if (LaborMinimumVirtualizor.GetFirstChild(m, out child)) return ABStatus.Error;
					}
					else return ABStatus.Error;
				}

				// Store off current index
				_answer = i;
				return ABStatus.OK;
			}

			// Subroom filtering
			switch (QuestionID)
			{
			case ABID.GroupingSubroomMissingWallIndex:
				// The filter's answer is the subroom index whose missing walls are enumerated.
				// Missing walls are read from the sketch subrooms for aerial sources and from Dim
				// otherwise.
				int subroomIndex = Convert.ToInt32(filter.Answer.Answer);

				// If source is aerial, check HasRoom
				if (m.Source == GroupingSource.Aerial)
				{
					if (CachbrimeRelGrpWithDims(grpID) && subroomIndex >= 0 && _cachedSketchGrpWithDims.Dimensions.Subrooms.Count > 0)
					{
						var sr = _cachedSketchGrpWithDims.Dimensions.Subrooms[subroomIndex];
						if (_abEnum.ItemNum < sr.Dimensions.MissingWallCount)
						{
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}
					}
					return ABStatus.Error;
				}

				if (subroomIndex >= 0 && m.Dim.Count > 0)
				{
					if (_abEnum.ItemNum < m.Dim[subroomIndex].MissingWalls.Count)
					{
						_answer = _abEnum.ItemNum;
						return ABStatus.OK;
					}

					return ABStatus.Error;
				}

				return ABStatus.Error;
			}

			return ABStatus.Error;
		}

		///<summary>
		/// This method handles the Coverage or list of coverages that apply to a specific grouping by category.
		/// This metho is a bit unorthodox because the filtering is done before ABID.GroupingCovereage is encountered.
		/// This is so in order to categorize the items to be enumerated.
		/// </summary>
		private ABStatus GetNextValueFromGroupingCoverage(ABPair filter, int grpID)
		{
			// With no filter, this enumerates coverage IDs. With a filter, the filter names the
			// coverage, and the items within it are enumerated.
			if (filter == null)
			{
				if (QuestionID == ABID.COV)
				{
					return GetNextCoverageID();
				}
			}
			else if (filter.Question.QuestionID == (int)ABID.COV)
			{
				// The filter value is mapped through GetOfficialCoverageID before the items are
				// looked up.
				int covID = GetOfficialCoverageID(filter.Answer.GetInt());
				return GetNextValueFromGroupingCoverageItem(filter.Next, covID, null, grpID);
			}
			return ABStatus.InvalidAnswer;
		}

		private ABStatus GetNextValueFromGroupingSplitRR([NotNull] ABPair filter, int grpID, int? covID)
		{
			var p = filter.Next;
			var nextval = p == null ? (int)QuestionID : p.Question.QuestionID;
			switch (nextval)
			{
				case ((int)ABID.ITEM):
					{
						// SplitR_R is forced on only for this one call and is then put back, so
						// later questions see the caller's setting.
						var saved = _settings.SplitR_R;
						_settings.SplitR_R = true; // Force import of R&R items.
						var retval = covID == null ? GetNextValueFromGroupingItem(p, grpID) : GetNextValueFromGroupingCoverageItem(p, covID.Value, null, grpID);
						_settings.SplitR_R = saved;
						return retval;
					}
				case ((int)ABID.COV):
					{
						var saved = _settings.SplitR_R;
						_settings.SplitR_R = true; // Force import of R&R items.
						var retval = GetNextValueFromGroupingCoverage(p, grpID);
						_settings.SplitR_R = saved;
						return retval;
					}
			}
			return ABStatus.InvalidAnswer;
		}


		/// <summary>
		/// Enumerates items in a grouping, skipping items outside the filter and auto-created labor
		/// minimum items. A status of ACertIDNotFound means the current item was skipped, so the
		/// loop advances to the next one.
		/// </summary>
		private ABStatus GetNextValueFromGroupingItem(ABPair filter, int grpID)
		{
			if (filter != null)
			{
				if (QuestionID == ABID.COV)
					return GetNextValueFromCoverage(null);
				return ABStatus.InvalidAnswer;
			}

			int linID;
			string act;
			bool isFirst = GetLastLinID(out linID, out act);
			if (isFirst)
				_grpLineItemCounter = 0; // we need to initialize this.
			ItemDoc item;
			ABStatus status;
			while (true)
			{
				status = GetNextItemIDFromGrouping(null, null, grpID, isFirst, ref linID, ref act, out item);
				isFirst = false;
				if (status == ABStatus.OK && item != null)
				{
					if (!IsItemInFilter(item, linID, act, true))
						continue;
					if (item.ItemAutoCreated == ItemAutoCreatedType.EstimateEffectsLabnor)
						continue;

					if (item.Type == ItemType.SummaryRef)
						_grpLineItemCounter++;
					return ABStatus.OK;
				}

				// If not at end, then loop again until GetItemID()
				// determines that next item is okay.
				if (status != ABStatus.NotFound)
					break;
			}
			return status;
		}

		private ABStatus GetNextValueFromGroupingCoverageItem(ABPair filter, int covID, int? sublimitID, int grpID)
		{
			if (filter != null)
			{
				if (QuestionID == ABID.COV)
					return GetNextValueFromCoverage(null);
				return ABStatus.InvalidAnswer;
			}

			if (QuestionID != ABID.ITEM)
				return ABStatus.InvalidAnswer;

			int linID;
			string act;
			bool isFirst = GetLastLinID(out linID, out act);
			ItemDoc item;
			ABStatus status;
			while (true)
			{
				status = GetNextItemIDFromGrouping(covID, sublimitID, grpID, isFirst, ref linID, ref act, out item);
				isFirst = false;
				if (status == ABStatus.OK && item != null)
				{
					if (!IsItemInFilter(item, linID, act, true))
						continue;
					if (item.ItemAutoCreated == ItemAutoCreatedType.EstimateEffectsLabnor)
						continue;

					return ABStatus.OK;
				}

				// If not at end, then loop again until GetItemID()
				// determines that next item is okay.
				if (status != ABStatus.NotFound)
					break;
			}
			return status;
		}

		/// <summary>
		/// Gets the next Loss Item Doc within a Grouping based on current position given a filter
		/// </summary>
		/// <param name="item">Returns the item</param>
		private ABStatus GetNextItemIDFromGrouping(int? covID, int? sublimitID, int grpID, bool isFirst, ref int linID, ref string act, out ItemDoc item)
		{
			item = null;

			// Get the group
			GroupingDoc group;
			if (!LaborMinimumVirtualizor.Get(grpID, out group))
				return ABStatus.Error;

			// Group has the item list
			var items = group.Items;

			// Get first item
			string prevAct = null;
			if (isFirst)
			{
				if (!(covID == null ? items.GetFirst(out item) : LaborMinimumVirtualizor.GetFirstCoverageItem(covID.Value, sublimitID, group, out item)) || item == null)
					return ABStatus.Error;
			}

			// Get next item
			else
			{
				prevAct = act;
				ItemDoc lastItem;
				if (!LaborMinimumVirtualizor.Get(linID, out lastItem) || lastItem == null)
					return ABStatus.InvalidAnswer;

				// special case - if we're splitting off the RR items, and this is  an R&R row, we need to return it again.
				// fancy calculations in the answer driver will show the proper tax structure on each row
				if (prevAct == "-" && _settings.SplitR_R)
					item = lastItem;
				else if (!(covID == null ? items.GetNext(lastItem, out item) : LaborMinimumVirtualizor.GetNextCoverageItem(covID.Value, sublimitID, group, lastItem, out item)) ||
					item == null)
					return ABStatus.Error;
			}

			// Call generic method
			return GetNextItemID(ref linID, ref act, item, prevAct);
		}

		/// <summary>
		/// If filter, 
		/// 1. return next item,
		/// If no filter,
		/// 1. return next item.
		/// </summary>
		private ABStatus GetNextValueFromItem([NotNull] ABPair filter)
		{
			// Handle filter
			var itemPair = filter.Next;
			if (itemPair == null)
			{
				if (QuestionID == ABID.ITEM)
					return GetNextItemIDFromSum(0);
				return ABStatus.InvalidAnswer;
			}

			// Gather the line item ID
			int linID = itemPair.Answer.GetInt();
			TransferItemDoc tTrItem;

			// Prepare the transfer item with account settings
			if (_cachedLinTrItem == null || _cachedLinID != linID)
			{
				// Get the transfer item, reset cache ID for line
				if (!LaborMinimumVirtualizor.GetTransferItem(linID, null, out tTrItem))
					return ABStatus.NotFound;
				_cachedLinID = linID;

				// Adjust the item based on the Accumulation Settings
				_cachedLinTrItem = tTrItem;
				_projAmounts.AdjustBasedOnAccumSettings(_cachedLinTrItem);

				//  Clear cached items
				_cachedLinActBD = null;
				_cachedUpgradeLinActBD = null;
			}

			switch (itemPair.Question.QuestionID)
			{
				case ((int)ABID.EsmtDataItemXpertVar):
					if (_cachedLinTrItem.Type == Jalterel.Core.Project.TransferItemType.Item)
					{
						ABSymbolTree3Doc daVars;
						// The variable tree is built once at ItemNum 0 and stored in LastAnswer.
						// Later steps reuse it, so steps must run in order starting from 0.
						if (_abEnum.ItemNum == 0)
						{
							daVars = new ABSymbolTree3Doc(_cachedLinTrItem.LinXpertVars);
							_abEnum.LastAnswer = daVars;
						}
						else
							daVars = (ABSymbolTree3Doc)_abEnum.LastAnswer;

						ABPair pair = new ABPair(_question, new ABAnswer(0));
						if (daVars.GetIndexedAnswer(itemPair.Next, _abEnum.ItemNum, pair))
						{
							_answer = pair.Answer.Answer;
							return ABStatus.OK;
						}
						return ABStatus.Error;
					}
					break;
			}
			return ABStatus.InvalidAnswer;
		}

		private ABStatus GetNextValueFromItemImage([NotNull] ABPair filter)
		{
			var p = filter.Next;
			ItemDoc item = default(ItemDoc);
			if (p == null && QuestionID == ABID.ItemThumbnail)
			{
				// Grab the previous indexed Estimate Doc
				ItemImageDoc itemImage;
				if (_abEnum.ItemNum == 0)
				{
					if (!_estData.GetFirstImageItem(out itemImage)) return ABStatus.Error;
				}
				else
				{
					// LastAnswer holds the item ID returned by the previous step. This is how the
					// position in the image chain is recovered.
					int lastEstDocID = (int)_abEnum.LastAnswer;
					if (!_estData.Get(lastEstDocID, out item)) return ABStatus.NotFound;
					ItemImageDoc image;
					if (!item.GetImage(out image) || image == null) return ABStatus.Error;
					if (!_estData.GetNextImageItem(image, out itemImage)) return ABStatus.Error;
				}
				itemImage.GetItem(out item);
				_abEnum.LastAnswer = item.ID;
				_answer = item.ID;
				return ABStatus.OK;
			}
			return ABStatus.InvalidAnswer;
		}

		private ABStatus GetNextValueFromImage([NotNull] ABPair filter)
		{
			var p = filter.Next;
			if (p == null)
			{
				switch (QuestionID)
				{
				case ABID.ImageIndex:
					if (_cachedImages == null)
						FillCachedImages();
					if (_abEnum.ItemNum >= _cachedImages.Count)
						return ABStatus.Error;
					_answer = _abEnum.ItemNum;
					return ABStatus.OK;
				case ABID.ROOF:
					if (_abEnum.ItemNum >= AerialRoofImageIDs.Count)
						return ABStatus.Error;
					_answer = AerialRoofImageIDs[_abEnum.ItemNum];
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}
			return ABStatus.InvalidAnswer;
		}

		private ABStatus GetNextValueFromItemNote([NotNull] ABPair filter)
		{
			var p = filter.Next;
			ItemDoc item = default(ItemDoc);
			if (p == null && QuestionID == ABID.ITEM_NOTE)
			{
				// Grab the previous indexed Estimate Doc
				ItemNoteDoc itemNote;
				if (_abEnum.ItemNum == 0)
				{
					if (!_estData.GetFirstItemNote(true, true, out itemNote)) return ABStatus.Error;
				}
				else
				{
					// LastAnswer holds the previous item ID, which is used to find that item's
					// note and then the next note.
					int lastEstDocID = (int)_abEnum.LastAnswer;
					if (!_estData.Get(lastEstDocID, out item)) return ABStatus.NotFound;
					ItemNoteDoc note;
					if (!item.GetNote(out note) || note == null) return ABStatus.Error;
					if (!_estData.GetNextItemNote(note, true, true, out itemNote)) return ABStatus.Error;
				}
				itemNote.GetItem(out item);
				_abEnum.LastAnswer = item.ID;
				_answer = item.ID;
				return ABStatus.OK;
			}
			return ABStatus.InvalidAnswer;
		}

		private ABStatus GetNextValueFromSummaryItem([NotNull] ABPair filter, [CanBeNull] string catCode, [CanBeNull] int? covID)
		{
			var p = filter.Next;
			if (p == null)
			{
				if (QuestionID == ABID.SumSumID)
					return GetNextSumID(catCode, covID);
				return ABStatus.InvalidAnswer;
			}

			if (p.Question.QuestionID == (int)ABID.SPLIT_R_R)
			{
				if (p.Next == null)
				{
					if (QuestionID != ABID.SumSumID)
						return ABStatus.InvalidAnswer;
					return GetNextSumIDSplitRR(catCode, covID);
				}
				p = p.Next;
			}

			// Grab sum ID
			int sumID;
			// A string answer carries an act suffix on the last character. For example, "12+"
			// gives sum ID 12. An answer of "C" is rejected.
			if (p.Answer.Answer is string)
			{
				var s = p.Answer.GetString();
				if (String.Compare(s, "C", true) == 0)
					return ABStatus.InvalidAnswer;
				sumID = Convert.ToInt32(s.Substring(0, s.Length - 1));
			}
			else
			{
				sumID = p.Answer.GetInt();
			}

			// Check for cached sum
			if (_cachedSumID != sumID)
			{
				// Get Transfer Item for sum
				TransferItemDoc tTransferItem;
				if (!LaborMinimumVirtualizor.GetTransferItemFromSum(sumID, null, ItemFlags.SumFill, out tTransferItem))
					return ABStatus.Error;
				_cachedSumID = sumID; // Cache sum

				// Adjust the item based on the Accumulation Settings
				_cachedSumTrItem = tTransferItem;
				_projAmounts.AdjustBasedOnAccumSettings(_cachedSumTrItem);
			}

			// Next value should return item we want
			p = p.Next;

			// Get the item
			if (p == null)
			{
				if (QuestionID == ABID.ITEM)
					return GetNextItemIDFromSum(_cachedSumID);
				return ABStatus.InvalidAnswer;
			}

			// Check child object
			return ABStatus.InvalidAnswer;
		}

		/// <summary>
		/// Gets the next Loss Item Doc within a Summary based on current position given a filter
		/// </summary>
		private ABStatus GetNextItemIDFromSum(int sumID)
		{
			// Establish current position
			int linID;
			string act;
			bool isFirst = GetLastLinID(out linID, out act);

			// Get the next item
			ItemDoc item;
			ABStatus status;
			while (true)
			{
				status = GetNextItemIDFromSum2(sumID, isFirst, ref linID, ref act, out item);
				isFirst = false;
				if (status == ABStatus.OK && item != null)
				{
					if (!IsItemInFilter(item, linID, act, true))
						continue;
					if (item.ItemAutoCreated == ItemAutoCreatedType.EstimateEffectsLabnor)
						continue;
					return ABStatus.OK;
				}
				// If not at end, then loop again until GetItemID()
				// determines that next item is okay.
				if (status != ABStatus.NotFound)
					break;
			}
			return status;
		}

		/// <summary>
		/// Establishes the last line ID and act from the last answer of the enumeration.
		/// </summary>
		/// <returns>True when this is the first item of the enumeration.</returns>
		private bool GetLastLinID(out int linID, out string act)
		{
			linID = -1;
			act = null;
			// At ItemNum 0 nothing has been returned yet, so linID stays -1.
			if (_abEnum.ItemNum == 0)
				return true;
			if (_abEnum.LastAnswer is string)
			{
				var s = ((string) _abEnum.LastAnswer);
				act = s.Substring(s.Length - 1, 1);
				linID = Convert.ToInt32(s.Substring(0, s.Length - 1));
			}
			else
				linID = (int) _abEnum.LastAnswer;
			return false;
		}

		private ABStatus GetNextItemIDFromSum2(int sumID, bool isFirst, ref int linID, ref string act, out ItemDoc item)
		{
			item = null;

			// Get first item
			string prevAct = null;
			if (isFirst)
			{
				if (!LaborMinimumVirtualizor.GetFirstItemForSum(sumID, out item) || item == null)
					return ABStatus.Error;
			}

			// Get next item
			else
			{
				prevAct = act;
				ItemDoc lastItem;
				if (!LaborMinimumVirtualizor.Get(linID, out lastItem) || lastItem == null)
					return ABStatus.InvalidAnswer;

				// special case - if we're splitting off the RR items, and this is  an R&R row, we need to return it again.
				// fancy calculations in the answer driver will show the proper tax structure on each row
				if (prevAct == "-" && _settings.SplitR_R)
					item = lastItem;
				else if (!LaborMinimumVirtualizor.GetNextItemForSum(sumID, lastItem, out item) || item == null)
					return ABStatus.Error;
			}

			// Call generic method
			return GetNextItemID(ref linID, ref act, item, prevAct);
		}

		/// <summary>
		/// Gets the item id from the item and sets some object variables.
		/// </summary>
		private ABStatus GetNextItemID(ref int linID, ref string act, [NotNull] ItemDoc item, string prevAct)
		{
			// Both the suffix and act are cleared first, so an unsplit item never carries values
			// left over from the previous row.
			_lineNumberSuffix = "";
			act = null;
			linID = item.ID;

			// Judge if out of filter
			if (_settings.SplitR_R)
				if (item.Type == ItemType.SummaryRef)
				{
					// Determine act for the summary item if it was normal
					ItemSummaryRefDoc summaryRef;
					if (!item.GetSummaryRef(out summaryRef))
						return ABStatus.NotFound;

					// Get the Summary item.
					SumItemDoc sumItem;
					if (!LaborMinimumVirtualizor.Get(summaryRef.SumRef, out sumItem) || sumItem == null)
						return ABStatus.NotFound;

					// Determine the act
					if (sumItem.Act == "&")
					{
						if (prevAct == null || prevAct == "+")
						{
							act = "-";
							_lineNumberSuffix = RS.LIN_NUM_SUFFIX_A;
						}
						else
						{
							act = "+";
							_lineNumberSuffix = RS.LIN_NUM_SUFFIX_B;
						}
					}
				}

			// Valid next item
			return ABStatus.OK;
		}

		private ABStatus GetNextValueFromAudit()
		{
			var list = _estData.AuditEntries;
			if (_abEnum.ItemNum < list.Count)
			{
				_answer = _abEnum.ItemNum;
				return ABStatus.OK;
			}
			return ABStatus.Error;
		}

		private ABStatus GetNextValueFromStats([NotNull] ABPair filter)
		{
			var p = filter.Next;
			if (p != null)
				return ABStatus.InvalidAnswer;

			switch (QuestionID)
			{
				case ABID.EstDocAvailableSession:
					{
						var sessions = _estData.SessionStats;
						if (_abEnum.ItemNum < sessions.Count)
						{
							// A session missing either its start or end time is skipped by
							// advancing ItemNum and retrying. ItemNum is changed for the caller
							// too, so the answer index can move ahead of the requested step.
							if (sessions[_abEnum.ItemNum].StartTime.IsEmpty || sessions[_abEnum.ItemNum].EndTime.IsEmpty)
							{
								++_abEnum.ItemNum;
								return GetNextValueFromStats(filter);
							}
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}
						return ABStatus.Error;
					}
				case ABID.EstDocAvailableSessionOwner:
					{
						SessionDoc users, segments;
						if (_estData.SessionStats.GetNthOwner(_abEnum.ItemNum, out users, out segments))
						{
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}
						return ABStatus.Error;
					}
			}
			return ABStatus.InvalidAnswer;
		}

		#endregion Private Methods ==============================
		
	}
}
