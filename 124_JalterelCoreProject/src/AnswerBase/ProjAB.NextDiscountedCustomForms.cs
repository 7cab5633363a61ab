using System.Collections.Generic;
using System.Linq;
using System.Xml;
using NodaTime;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ChecklistDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ChecklistDoc;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.AnswerBase
{
	/// <summary>
	/// Class to answer project related messages.
	/// </summary>
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		#region Private Methods

		/// <summary>
		/// Get the next correct value from the SketchLevelRoof question.
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <param name="docIdx">Index of the sketch document we are dealing with.</param>
		/// <param name="structID">Item ID of the structure we are dealing with.</param>
		/// <param name="levelID">Level ID of the level we are dealing with.</param>
		/// <param name="roofGroupIdx">Roof Group we are dealing with.</param>
		/// <returns>Status of operation performed by user.</returns>
		private ABStatus GetNextValueFromSketchLevelRoof(ABPair filter, int docIdx, long structID, long levelID, long roofGroupIdx)
		{
			if (!_estData.SketchHasLevelID(docIdx, structID, levelID))
			{
				return ABStatus.NotFound;
			}

			if (filter.Next == null)
			{
				switch (QuestionID)
				{
					case ABID.SKETCH_WALL:
						if (_abEnum.ItemNum < _estData.GetSketchLevel(docIdx, structID, levelID).GetWallCount())
						{
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}

						return ABStatus.NotFound;

					case ABID.ROOF_FACE:
						var sktLevel = _estData.GetSketchLevel(docIdx, structID, levelID);
						// The face count below comes from the cached roof info, so the cache has
						// to be refreshed for this level before Faces is read.
						UpdateLevelRoofInfoIfNeeded(sktLevel, docIdx, structID);
						if (_abEnum.ItemNum < _cachedSktLevelRoofInfo.Faces.Count)
						{
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}

						return ABStatus.NotFound;

					case ABID.ROOF_RPT:
						// This reads _cachedSktLevelRoofInfo without refreshing it; the caller,
						// GetNextValueFromSketchLevel, has refreshed it for this level.
						if (_abEnum.ItemNum < _estData.Estimate.SketchDocument.GetRoofReportImagesCount(docIdx, new SketchRect(), 1.0, (SktID)levelID, _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx]))
						{
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}

						return ABStatus.NotFound;
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Gets the next value from the variation item question
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <returns>Status of operation performed by user.</returns>
		private ABStatus GetNextValueFromVariationItem(ABPair filter)
		{
			var next = filter.Next;
			if (next == null)
			{
				switch (QuestionID)
				{
					case ABID.ITEM:
						var i = _abEnum.ItemNum;
						SysSortedList<VariationUsageItem> collection = _variationAmounts.Items;
						if (i < collection.Count && collection[i] != null)
						{
							_answer = i;
							return ABStatus.OK;
						}
						else
						{
							return ABStatus.NotFound;
						}

					case ABID.BSC:
						var u = _abEnum.ItemNum;
						SysSortedList<VariationBSCItem> bscCollection = _variationAmounts.BaseServiceCharges;
						if (u < bscCollection.Count && bscCollection[u] != null)
						{
							_answer = u;
							return ABStatus.OK;
						}
						else
						{
							return ABStatus.NotFound;
						}

					case ABID.LAB_MINS:
						var j = _abEnum.ItemNum;
						SysSortedList<string, VariationLaborMin> labCollection = _variationAmounts.LaborMinimums;
						VariationLaborMin min;
						// Labor minimums are keyed by string, so the index is used to fetch by
						// position.
						if (j < labCollection.Count && labCollection.GetByIndex(j, out min) && min != null)
						{
							_answer = j;
							return ABStatus.OK;
						}
						else
						{
							return ABStatus.NotFound;
						}
				}
			}
			else if (next.Question.QuestionID == (int)ABID.VARIATION_ITEM)
			{
				return GetNextValueFromVariationItemItem(next);
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Gets the next value from the variation item item question
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <returns>Status of operation performed by user.</returns>
		private ABStatus GetNextValueFromVariationItemItem(ABPair filter)
		{
			if (filter.Next != null || filter.Question.QuestionID != (int)ABID.VARIATION_ITEM)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}

			// Only an integer answer selects a variation usage item, and any other answer type
			// falls through to NotHandled.
			if (QuestionID == ABID.NOTE && filter.Answer.Answer is int)
			{
				var varUsgItemIdx = filter.Answer.GetInt();
				SysSortedList<VariationUsageItem> varUsage = _variationAmounts.Items;
				if (varUsgItemIdx < varUsage.Count)
				{
					var varUsgItem = varUsage[varUsgItemIdx];
					if (varUsgItem != null)
					{
						var varUsgNoteIdx = _abEnum.ItemNum;
						if (varUsgNoteIdx < varUsgItem.Notes.Count && varUsgItem.Notes[varUsgNoteIdx] != null)
						{
							_answer = varUsgNoteIdx;
							return ABStatus.OK;
						}
					}
				}

				return ABStatus.NotFound;
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Gets the next value from the pca question
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <returns>Status of operation performed by user.</returns>
		private ABStatus GetNextValueFromPCA(ABPair filter)
		{
			if (filter != null || (ABID)_question.QuestionID != ABID.ITEM)
			{
				return ABStatus.NotHandled;
			}

			IEnumerator<System.Tuple<IPCAReconDoc, IPCAReconsDoc, ISumItemDoc>> en;
			if (_abEnum.ItemNum == 0)
			{
				en = _estData.Estimate.GetPCAReconDocs(-1).GetEnumerator();
			}
			else
			{
				// After the first call the enumerator itself is stored in LastAnswer, so any call
				// with a nonzero ItemNum expects LastAnswer to hold that enumerator from the
				// previous step; a call that starts past zero without one cannot resume.
				en = (IEnumerator<System.Tuple<IPCAReconDoc, IPCAReconsDoc, ISumItemDoc>>)_abEnum.LastAnswer;
			}

			if (!en.MoveNext())
			{
				return ABStatus.NotFound;
			}

			IPCAReconDoc pcaReconDoc = en.Current.Item1;
			IPCAReconsDoc pcaReconsDoc = en.Current.Item2;
			ISumItemDoc sumItemDoc = en.Current.Item3;

			//We can't use the block ID as the reconcilliation ID
			_answer = sumItemDoc.ID + "," + pcaReconsDoc.Items.IndexOf(pcaReconDoc);

			//Copy the info into the enumerator struct.
			_abEnum.LastAnswer = en;

			//Return ok.
			return ABStatus.OK;
		}

		/// <summary>
		/// Gets the next value from the Corrosion Mitigation Q&A Subtree.
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <returns>Status of operation performed by user.</returns>
		/// <remarks>
		/// Note that we return all groups, even if the groups are empty.  This is because
		/// we are iterating through the group numbers in the ABPairs.
		/// </remarks>
		private ABStatus GetNextValueFromCorrosionMitigation(ABPair filter)
		{
			ABPair gpc = filter.Next;
			if (gpc == null)
			{
				if (QuestionID == ABID.GROUPING)
				{
					if (_corrosionMitInfo == null)
					{
						_corrosionMitInfo = new CorrosionMitigationInfo(_projAmounts.Settings);
					}

					// Every group number below NumGroups is returned, including empty groups,
					// because later pairs address groups by this number.
					if (_abEnum.ItemNum >= _corrosionMitInfo.NumGroups)
					{
						return ABStatus.NotFound;
					}

					_answer = _abEnum.ItemNum;
					return ABStatus.OK;
				}
			}
			else if (gpc.Question.QuestionID == (int)ABID.GROUP)
			{
				if ((gpc.Next == null) && (QuestionID == ABID.ITEM))
				{
					if (_corrosionMitInfo == null)
					{
						_corrosionMitInfo = new CorrosionMitigationInfo(_projAmounts.Settings);
					}

					CorrosionMitigationGrp cmiGroup;
					// The group question's answer is the group number produced by the GROUPING
					// step above.
					var groupNumber = gpc.Answer.GetInt();
					if (_corrosionMitInfo.GetNthGroup(groupNumber, out cmiGroup))
					{
						if (_abEnum.ItemNum >= cmiGroup.NumItems)
						{
							return ABStatus.NotFound;
						}

						_answer = _abEnum.ItemNum;
						return ABStatus.OK;
					}
					else
					{
						return ABStatus.NotFound;
					}
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Gets the next value from the Custom items question subtree
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <returns>Status of operation performed by user.</returns>
		private ABStatus GetNextValueFromCustomItems(ABPair filter)
		{
			if (filter != null || (ABID)_question.QuestionID != ABID.CUSTOM_ITEM)
			{
				return ABStatus.NotHandled;
			}

			if (_abEnum.ItemNum >= _estData.Estimate.CustomItems.Items.Count)
			{
				return ABStatus.NotFound;
			}

			_answer = _abEnum.ItemNum;
			return ABStatus.OK;
		}

		/// <summary>
		/// Gets the next value from the Discounted items question subtree
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <returns>Status of operation performed by user.</returns>
		private ABStatus GetNextValueFromDiscountedItems(ABPair filter)
		{
			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			switch(QuestionID) {
				case ABID.ITEM:
					return GetNextValueFromDiscountedItem();
				case ABID.SALES_TAX:
					// Sales tax is passed no filter of its own here.
					return GetNextValueFromSalesTax(null);
			}
 
			return ABStatus.NotHandled;
		}

		private ABStatus GetNextValueFromDiscountedItem()
		{
			var itemIdx = _abEnum.ItemNum;
			DiscountedItemInfo item;
			if (itemIdx < DiscountedAmounts.NumberOfItems && DiscountedAmounts.GetItemByIndex(itemIdx,out item))
			{
				_answer = itemIdx;
				return ABStatus.OK;
			}

			return ABStatus.NotFound;
		}

		/// <summary>
		/// Gets the next value from the Item By Age question
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <returns>Status of operation performed by user.</returns>
		private ABStatus GetNextValueFromItemsByAge(ABPair filter)
		{
			var returnStatus = ABStatus.NotHandled;
			var nextPair = filter.Next;

			if (nextPair == null)
			{
				if (QuestionID == ABID.AGE)
				{
					returnStatus = GetNextAgeGroup();
				}
			}
			else
			{
				returnStatus = HandleAgeGroupPair(nextPair);
			}

			return returnStatus;
		}

		/// <summary>
		/// Attempts to get the next age group within this estimates ItemAgeGroups collection
		/// </summary>
		/// <returns>Returns the status of looking for the next age group</returns>
		private ABStatus GetNextAgeGroup()
		{
			ABStatus returnStatus = ABStatus.NotFound;
			int lastAnswer = -1;

			if (_abEnum.LastAnswer != null)
			{
				lastAnswer = (int)_abEnum.LastAnswer;
			}

			// Find the next age group in this estimate with items
			var nextAgeGroups = _projAmounts.ItemAgeGroups.GetNextNonEmptyAgeGroupIndex(lastAnswer);
			if (nextAgeGroups > -1)
			{
				returnStatus = ABStatus.OK;
			}

			_answer = nextAgeGroups;
			// The -1 result is stored as well when nothing is left, so a later call also searches
			// from -1.
			_abEnum.LastAnswer = nextAgeGroups;

			return returnStatus;
		}

		/// <summary>
		/// Handle the question "Items By Age Group" when the next AB pair(s) are processed
		/// </summary>
		/// <param name="ageGroupPair">The age group question ab pair containing information about what age group we are to search for</param>
		/// <returns>Returns the status of looking for the next age group</returns>
		private ABStatus HandleAgeGroupPair(ABPair ageGroupPair)
		{
			ABStatus returnStatus = ABStatus.NotHandled;

			if (ageGroupPair.Next == null && _question.QuestionID == (int)ABID.VARIATION_ITEM)
			{
				var ageGroup = _projAmounts.ItemAgeGroups[ageGroupPair.AnswerID];
				if (ageGroup != null)
				{
					returnStatus = GetNextItemID(ageGroup);
				}
			}

			return returnStatus;
		}

		/// <summary>
		/// Get the next itemID for this age group, depending upon the previous itemID
		/// </summary>
		/// <param name="ageGroup">The age group that we are to get the next itemID for.</param>
		/// <returns>Returns the status of attempting to get the next itemID for the age group</returns>
		private ABStatus GetNextItemID(ItemAgeGroupCollection.ItemAgeGroup ageGroup)
		{
			ABStatus returnStatus = ABStatus.NotFound;

			bool itemFound;
			int itemID;
			if (_abEnum.LastAnswer != null)
			{
				itemID = ageGroup.GetNextItemID((int)_abEnum.LastAnswer, out itemFound);
			}
			else
			{
				itemID = ageGroup.GetFirstItemID(out itemFound);
			}

			// Check for an item in the age group
			if (itemFound)
			{
				returnStatus = ABStatus.OK;
				_answer = itemID;
				_abEnum.LastAnswer = _answer;
			}

			return returnStatus;
		}

		/// <summary>
		/// Gets the next value from the Items By Grouping and Coverage Sublimit question
		/// </summary>
		/// <param name="groupingID">The grouping ID we are dealing with.</param>
		/// <param name="coverageSublimitPair">The ABPair associated with the coverage sublimit index.</param>
		/// <returns>Status of operation performed by user.</returns>
		private ABStatus GetNextValueFromItemsByGroupingAndCoverageSublimit(int groupingID, ABPair coverageSublimitPair)
		{
			ABStatus returnStatus = ABStatus.NotHandled;
			if (coverageSublimitPair == null)
			{
				if (QuestionID == ABID.COVS_SUBS)
				{
					returnStatus = GetNextCoverageSublimitIndex(groupingID);
				}
			}
			else
			{
				returnStatus = GetNextGroupingCoverageSublimitItemID(groupingID, coverageSublimitPair);
			}

			return returnStatus;
		}

		/// <summary>
		/// Attempts to retrieve the next Coverage Sublimit index for the parent Grouping
		/// </summary>
		/// <param name="groupingID">The grouping ID we are to pull the next coverage sublimits for</param>
		/// <returns>Returns the status of HandleItemsByGroupingAndCoverageSublimit</returns>
		private ABStatus GetNextCoverageSublimitIndex(int groupingID)
		{
			ABStatus returnStatus = ABStatus.NotFound;
			int nextIndex = -1;
			CoverageSublimitItemCollection subLimitItemsCollection = _projAmounts.GroupingCoverageSublimitItemGroups[groupingID];

			if (subLimitItemsCollection != null)
			{
				// A null LastAnswer means the first call, and it starts at index 0. For a
				// collection of 3, the indexes returned are 0, 1 and 2 and then NotFound.
				var lastIndex = _abEnum.LastAnswer == null ? -1 : (int)_abEnum.LastAnswer;

				if (lastIndex < subLimitItemsCollection.Count - 1)
				{
					nextIndex = lastIndex + 1;
					returnStatus = ABStatus.OK;
				}
			}

			// When nothing more is found, -1 is still written to both the answer and LastAnswer.
			_abEnum.LastAnswer = _answer = nextIndex;

			return returnStatus;
		}

		/// <summary>
		/// Attempts to retrieve the next itemID for a grouping coverage sublimit collection
		/// </summary>
		/// <param name="groupingID">The grouping ID to retrieve the coverage sublimit items from</param>
		/// <param name="coverageSublimitPair">The ABPair associated with the coverage sublimit index</param>
		/// <returns>Returns the status of what it did.</returns>
		private ABStatus GetNextGroupingCoverageSublimitItemID(int groupingID, ABPair coverageSublimitPair)
		{
			ABStatus returnStatus = ABStatus.NotHandled;
			if ((_question.QuestionID == (int)ABID.VARIATION_ITEM) && coverageSublimitPair != null && coverageSublimitPair.Next == null)
			{
				CoverageSublimitItemCollection subLimitItemsCollection = _projAmounts.GroupingCoverageSublimitItemGroups[groupingID];

				if (subLimitItemsCollection != null)
				{
					ItemCollection items = subLimitItemsCollection[coverageSublimitPair.AnswerID];
					if (items != null)
					{
						returnStatus = GetNextItemID(items);
					}
				}
			}

			return returnStatus;
		}

		private ABStatus GetNextItemID(ItemCollection items)
		{
			ABStatus returnStatus = ABStatus.NotFound;

			if (items != null)
			{
				bool itemFound;
				IItemDoc itemDoc;
				IGroupingDoc groupingDoc;
				if (_abEnum.LastAnswer != null)
				{
					itemFound = items.GetNextItem((int)_abEnum.LastAnswer, out itemDoc, out groupingDoc);
				}
				else
				{
					itemFound = items.GetFirstItem(out itemDoc, out groupingDoc);
				}
				
				// Items that fail the accumulation filter are skipped. The loop has no body
				// because the skipping happens in its header, which keeps advancing from the last
				// item tried until one passes or the collection runs out.
				for (; itemFound
					&& !_projAmounts.IsItemInFilter(itemDoc, groupingDoc, LaborMinimumVirtualizor.DoesItemAccumulate
													, LaborMinimumVirtualizor.GetTransferItem
													, out bool _, out bool __, out bool ___); itemFound = items.GetNextItem(itemDoc.ID, out itemDoc, out groupingDoc))
				{
				}

				if (itemFound)
				{
					returnStatus = ABStatus.OK;
					_answer = itemDoc.ID;
					// The item ID, not a position, is stored, because the next call resumes with
					// GetNextItem from this ID.
					_abEnum.LastAnswer = _answer;
				}
			}
			
			return returnStatus;
		}

		/// <summary>
		/// Attempts to retrieve permits and fees in this estimate
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <returns>Returns the status of what it did.</returns>
		private ABStatus GetNextValueFromPermitsAndFees(ABPair filter)
		{
			var returnStatus = ABStatus.NotHandled;
			var nextId = filter.Next;

			if (nextId != null)
			{
				switch((ABID)nextId.Question.QuestionID)
				{
					case ABID.COVERAGE_ID:
						return GetNextValueFromPermitOrFee(nextId, GetOfficialCoverageID(nextId.Answer.GetInt()));
				}

				return ABStatus.NotHandled;
			}

			switch (QuestionID)
			{
				case ABID.COV_INFO:
					return GetNextCoverageID();
				case ABID.PERMIT:
					returnStatus = GetNextValueFromPermitOrFee(filter, -1);
					break;
			}

			return returnStatus;
		}


		/// <summary>
		/// Gets the next value from the GetNextValueFromPermitOrFee question
		/// </summary>
		/// <param name="filter">Node from our search.</param>
		/// <param name="covID">ID of the permit/fee collection we are dealing with.</param>
		/// <returns>Status of operation performed by user.</returns>
		private ABStatus GetNextValueFromPermitOrFee(ABPair filter, int covID)
		{
			if (filter.Next != null || ((ABID)_question.QuestionID != ABID.PERMIT))
			{
				return ABStatus.NotHandled;
			}

			// The search resumes one past the last returned index rather than at ItemNum, because
			// indexes that do not match the coverage are skipped. ItemNum 0 always restarts at the
			// first fee.
			var idx = (_abEnum.ItemNum == 0) ? 0 : ((int)_abEnum.LastAnswer + 1);
			while (true)
			{
				IBaseFeeDoc fee;
				if (!GetPermitOrPlFee(idx, out fee))
				{
					return ABStatus.NotFound;
				}
				var plFee = fee as IPLFeeDoc;
				var permitFee = fee as IPermitFeeDoc;
				var isPlType = ((object)plFee != null);
				// A fee is returned when no coverage was asked for (-1), when it is a PL fee, or
				// when its calculation type carries no coverage ID. Otherwise its known coverage
				// ID has to equal covID.
				if (covID == -1 || isPlType || !permitFee.IsCalculationTypeATypeThatHasACoverageID() || permitFee.KnownCoverageID == covID)
				{
					_answer = idx;
					_abEnum.LastAnswer = idx;
					return ABStatus.OK;
				}

				idx++;
			}
		}

		private bool GetPermitOrPlFee(int idx, out IBaseFeeDoc fee)
		{
			fee = _estData.Estimate.Prm.PermitsAndFees.Items.ElementAtOrDefault(idx);
			if (fee == null)
			{
				// Indexes run through permits and fees first and then continue into PL fees. With
				// 4 permits, index 5 becomes PL fee 1. Past the end of both lists no fee is
				// returned.
				idx -= _estData.Estimate.Prm.PermitsAndFees.Items.Count;
				fee = _estData.Estimate.Prm.PLFees.Items.ElementAtOrDefault(idx);
			}
			return fee != null;
		}

		private ABStatus GetNextValueFromUnderwritingChecklist(ABPair filter)
		{
			if (filter == null)
			{
				if (QuestionID == ABID.HEADER)
				{
					IEnumerator<IUnderwritingOuterHeadingDoc> enumerator;
					if (_abEnum.ItemNum == 0)
					{
						enumerator = UwChecklistDoc.Items.GetEnumerator();
					}
					else
					{
						enumerator = (IEnumerator<IUnderwritingOuterHeadingDoc>)_abEnum.LastAnswer;
					}

					if (!enumerator.MoveNext())
					{
						return ABStatus.NotFound;
					}
					var xmlNode = enumerator.Current;
					_answer = xmlNode.ID;
					// The live enumerator is stored so the next call can continue from it, so
					// ItemNum 0 has to come first.
					_abEnum.LastAnswer = enumerator;
					return ABStatus.OK;
				}
			}
			else if (filter.Question.QuestionID == (int)ABID.UW_CHECKLIST_OUTER_HEADING_ID)
			{
				return GetNextValueFromUwOuterHeading(filter);
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetNextValueFromUwOuterHeading(ABPair filter)
		{
			IUnderwritingOuterHeadingDoc outerHeadingByID;
			string str = filter.Answer.GetString();
			if (!UwChecklistDoc.Get(str, out outerHeadingByID) || outerHeadingByID.Headings == null)
			{
				return ABStatus.NotFound;
			}
			IUnderwritingHeadingsDoc headings = outerHeadingByID.Headings;

			var nextPair = filter.Next;
			if (nextPair == null)
			{
				if (QuestionID == ABID.HEADING)
				{
					IUnderwritingHeadingDoc headingByID;
					if (_abEnum.ItemNum == 0)
					{
						if ((headingByID = headings.Items.FirstOrDefault()) == null)
						{
							return ABStatus.NotFound;
						}
					}
					else
					{
						// The previous heading is looked up again by its ID, and the next one is
						// taken by position. If the previous ID no longer exists, the scan reports
						// CantFindPrevious instead of starting over.
						if (!headings.Get(_abEnum.LastAnswer.ToString(), out headingByID))
						{
							return ABStatus.CantFindPrevious;
						}
						if ((headingByID = headings.Items.ElementAtOrDefault(headings.Items.IndexOf(headingByID) + 1)) == null)
						{
							return ABStatus.NotFound;
						}
					}
					_answer = headingByID.ID;
					_abEnum.LastAnswer = _answer;
					return ABStatus.OK;
				}
			}
			else if (nextPair.Question.QuestionID == (int)ABID.UW_CHECKLIST_HEADING_ID)
			{
				return GetNextValueFromUwHeading(nextPair, headings);
			}

			return ABStatus.NotHandled;
		}

		private ABStatus GetNextValueFromUwHeading(ABPair filter, IUnderwritingHeadingsDoc headings)
		{
			if (filter.Next != null || (ABID)_question.QuestionID != ABID.QUESTION)
			{
				return ABStatus.NotHandled;
			}
			IUnderwritingHeadingDoc questionsByID;
			string str = filter.Answer.GetString();
			if (!headings.Get(str, out questionsByID))
			{
				return ABStatus.NotFound;
			}
			IUnderwritingQuestionDoc uwQuestionDoc;
			IUnderwritingQuestionsDoc questions = questionsByID.Questions;
			if (_abEnum.ItemNum == 0)
			{
				if ((uwQuestionDoc = questions.Items.FirstOrDefault()) == null)
				{
					return ABStatus.NotFound;
				}
			}
			else
			{
				// As with headings, the next question is found by looking up the previous
				// attribute and taking the item after it. This assumes the attribute is the key
				// that Get accepts.
				if (!questions.Get(_abEnum.LastAnswer.ToString(), out uwQuestionDoc))
				{
					return ABStatus.CantFindPrevious;
				}
				if ((uwQuestionDoc = questions.Items.ElementAtOrDefault(questions.Items.IndexOf(uwQuestionDoc) + 1)) == null)
				{
					return ABStatus.NotFound;
				}
			}
			_answer = uwQuestionDoc.Attribute;
			_abEnum.LastAnswer = _answer;
			return ABStatus.OK;
		}
		#endregion Private Methods

		#region Custom Forms Section

		public List<CustomFormInfoGeneric> CustomForms
		{
			// The form list is built on first use and cached, so forms that change afterwards are
			// not seen by this instance.
			get { return _cachedCustomForms ?? (_cachedCustomForms = GetCustomForms(_estData, _formsDataFactory)); }
		}

		public static List<CustomFormInfoGeneric> GetCustomForms(EstDataBase estData, IFormsDataFactory formsDataFactory)
		{
			var forms = new List<CustomFormInfoGeneric>();

			IFormsData formsData = formsDataFactory.CreateXmlFormsData(estData.Estimate.CustomFormsInfo.XmlText, estData.Estimate, estData.GetGeneralDataProvider(), null);
			IJsonFormsData jsonFormsData = formsDataFactory.CreateJsonFormsData(estData.Estimate.CustomFormsInfo.JsonText);

			// Add the Xml forms
			forms.AddRange(formsData.Forms.Values.Select(form => new CustomFormInfoGeneric(form)));

			// Add the Json Forms
			forms.AddRange(jsonFormsData.Data.FormsEstData.Values.Select(form => new CustomFormInfoGeneric(form)));
      
			// Finally Sort By the Index
			forms.Sort();

			return forms;
		}

		private ABStatus GetValueFromCustomFormsForm(ABPair filter)
		{
			string formId = filter.Answer.GetString();
			// A form ID that matches no form gives NotFound. When IDs repeat, the first form in
			// sorted order wins.
			CustomFormInfoGeneric customFormInfoGeneric = CustomForms.FirstOrDefault(f => f.IdAsString == formId);
			if (customFormInfoGeneric == null)
			{
				return ABStatus.NotFound;
			}

			if (!customFormInfoGeneric.IsJson)
			{
				return GetValueFromXmlCustomFormsForm(filter, customFormInfoGeneric.XmlForm);
			}
			else
			{
				return GetValueFromJsonCustomFormsForm(filter, customFormInfoGeneric.JsonForm);
			}
		}

		/// <summary>
		/// Gets the Xml value from the specified Custom Forms Form question
		/// </summary>
		/// <param name="filter">The ABPair with the CUSTOM_FORMS_SECTION question</param>
		/// <param name="form">The form to get the Xml from</param>
		/// <returns>Returns an ABStatus. Sets this for next AB</returns>
		private ABStatus GetValueFromXmlCustomFormsForm(ABPair filter, IForm form)
		{
			if (form == null)
			{
				return ABStatus.NotFound;
			}

			var next = filter.Next;
			if (next == null)
			{
				switch (QuestionID)
				{
					case ABID.TITLE:
						_answer = form.Title;
						return ABStatus.OK;
				}
			}
			else
			{
				if (next.Question.QuestionID == (int)ABID.CUSTOM_FORMS_SECTION)
				{
					return GetValueFromCustomFormsSection(next, form);
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Gets the Xml value from the specified Custom Forms Form Section question
		/// </summary>
		/// <param name="filter">The ABPair with the CUSTOM_FORMS_QUESTION_GROUP question</param>
		/// <param name="form">The form used to get the specified section</param>
		/// <returns>Returns an ABStatus. Sets this for next AB</returns>
		private ABStatus GetValueFromCustomFormsSection(ABPair filter, IForm form)
		{
			var sectionNum = filter.Answer.GetInt();
			if (!form.Sections.ContainsKey(sectionNum))
			{
				return ABStatus.NotFound;
			}

			var section = form.Sections[sectionNum];
			if (section == null)
			{
				return ABStatus.NotFound;
			}

			if (filter.Next == null)
			{
				switch (QuestionID)
				{
					case ABID.DESC:
						_answer = section.Description;
						return ABStatus.OK;
					case ABID.HAS_DATA:
						_answer = section.QuestionGroups.Count > 0;
						return ABStatus.OK;
					case ABID.SHOW:
						_answer = section.Show;
						return ABStatus.OK;
				}
			}
			else
			{
				if (filter.Next.Question.QuestionID == (int)ABID.CUSTOM_FORMS_QUESTION_GROUP)
				{
					return GetValueFromCustomFormsQuestionGroup(filter.Next, section);
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Gets the Xml value from the specified Custom Forms Form Question Group question
		/// </summary>
		/// <param name="filter">The ABPair with the CUSTOM_FORMS_QUESTION question</param>
		/// <param name="formSection">The form section used to get the specified question group</param>
		/// <returns>Returns an ABStatus. Sets this for next AB</returns>
		private ABStatus GetValueFromCustomFormsQuestionGroup(ABPair filter, IFormSection formSection)
		{
			var questionGroupNum = filter.Answer.GetInt();
			if (!formSection.QuestionGroups.ContainsKey(questionGroupNum))
			{
				return ABStatus.NotFound;
			}

			var questionGroup = formSection.QuestionGroups[questionGroupNum];
			if (questionGroup == null)
			{
				return ABStatus.NotFound;
			}

			if (filter.Next == null)
			{
				switch (QuestionID)
				{
					case ABID.LAST:
						// A group counts as the last one when the next consecutive number is
						// missing, so numbering with gaps ends the run early.
						_answer = !formSection.QuestionGroups.ContainsKey(questionGroupNum+1);
						return ABStatus.OK;
				}
			}
			else
			{
				if (filter.Next.Question.QuestionID == (int)ABID.CUSTOM_FORMS_QUESTION)
				{
					return GetValueFromCustomFormsQuestion(filter.Next, questionGroup);
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Gets the Xml value from the specified Custom Forms Form Question Group Question question
		/// </summary>
		/// <param name="filter">The ABPair with the CUSTOM_FORMS_ANSWER question</param>
		/// <param name="questionGroup">The question group used to get the specified question</param>
		/// <returns>Returns an ABStatus. Sets this for next AB</returns>
		private ABStatus GetValueFromCustomFormsQuestion(ABPair filter, IFormQuestionGroup questionGroup)
		{
			var questionNum = filter.Answer.GetInt();
			if (!questionGroup.Questions.ContainsKey(questionNum))
			{
				return ABStatus.NotFound;
			}

			var question = questionGroup.Questions[questionNum];
			if (question == null)
			{
				return ABStatus.NotFound;
			}

			if (filter.Next == null)
			{
				switch (QuestionID)
				{
					case ABID.TEXT:
						_answer = question.QuestionText;
						return ABStatus.OK;
					case ABID.TYPE:
						_answer = (int)question.Type;
						return ABStatus.OK;
					case ABID.SIGNATURE:
						// Get Signature
						var temp = _answer = question.Answers.FirstOrDefault().Value?.Signature;
						if (temp != null)
						{
							_answer = temp;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;
					case ABID.CUSTOM_FORMS_ANSWER:
						_answer = GetCustomFormAnswer(question);
						return ABStatus.OK;
					case ABID.NUMBER:
						_answer = GetNumericCustomFormAnswer(question);
						return ABStatus.OK;
					case ABID.SHOW:
						_answer = question.Show;
						return ABStatus.OK;
					case ABID.ROW:
						_answer = question.UseRowLayout;
						return ABStatus.OK;
				}
			}
			else
			{
				if (filter.Next.Question.QuestionID == (int)ABID.CUSTOM_FORMS_ANSWER)
				{
					return GetValueFromCustomFormsAnswers(filter.Next, question);
				}
			}

			return ABStatus.NotHandled;
		}

		#endregion
	}
}
