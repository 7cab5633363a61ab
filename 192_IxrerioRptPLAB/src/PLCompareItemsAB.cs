/*
 * Answers report questions about a price-list comparison by walking a chain of question/answer
 * filters. With no further filter it gives the item count. Otherwise an item-number link picks an
 * entry of the combined results, and a last link picks the source or target side. Each entry holds
 * either an item result or an item-activity result. The matching branch loads the item (and
 * activity) from the source or target in the merge info and caches it with its prices in fields.
 * It answers merge status or activity itself and hands other questions to the shared item lookup.
 * GetNextValue walks the numbers of unmerged entries for the report loop.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Core.Data;
using Core.Rpt.Data;
using Core.Sys;

using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Rpt.PLAB
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class PLCompareItemsAB : PLCompareBaseAB
	{
		/// <summary>
		/// Combined per-entry comparison results; an index into ItemCombinedResults is the item
		/// number used by filters and by iteration.
		/// </summary>
		private PLCompareAllItemResults _results;

		/// <summary>
		/// Last loaded source-side item, reused while its category and selector match the requested
		/// result, so repeated questions about one entry skip the lookup.
		/// </summary>
		private ItemDoc _sourceItem;
		private ItemDoc _targetItem;
		/// <summary>
		/// Last loaded source activity; the activity-level path sets it to null whenever it loads
		/// another source item, so it is never paired with a different item.
		/// </summary>
		private ItemActivityDoc _sourceItemAct;
		private ItemActivityDoc _targetItemAct;
		/// <summary>
		/// Prices for the cached source item or activity, replaced in the same step that loads
		/// them.
		/// </summary>
		private ItemActivityPrices _sourceItemActivityPrices;
		private ItemActivityPrices _targetItemActivityPrices;
		/// <summary>
		/// Turns stored codes and descriptions into display text for the string answers.
		/// </summary>
		private Translator _translator;

		public PLCompareItemsAB(PLCompareMergeInfo info, PLCompareAllItemResults results, Translator translator)
			: base (info)
		{
			_info = info;
			_results = results;
			_translator = translator;
		}

		/// <summary>
		/// With only a top-level filter, only the item-count question is answered. Otherwise the
		/// first filter's answer ID routes the rest of the chain. For example, a chain of item
		/// number 3 then source item asks for entry 3's source-side values.
		/// </summary>
		protected override ABStatus GetValue([NotNull] ABPair filter)
		{
			// Any status other than OK from the base check is passed back unchanged.
			ABStatus status = AnswerBase.TopLevelFilterCheck(filter);

			if (status != ABStatus.OK)
			{
				return status;
			}

			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
			{
				if (QuestionID == ABID.QuestionPLCompareNumItems)
				{
					_answer = (Int32)_results.ItemCombinedResults.Count;
					return ABStatus.OK;
				}
				else
				{
					return ABStatus.NotHandled;
				}
			}

			ABID answerID = (ABID)filter.AnswerID;

			switch (answerID)
			{
				case ABID.AnswerPLCompareItemNum:
					{
						return GetValueFromItem(nextFilter);
					}
				case ABID.AnswerPLCompItems:
					{
						return GetValueFromPriceList(nextFilter);
					}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// The item-number link must carry one specific number for the item-number question and
		/// must be followed by another link. With 5 entries, a number of -1 or 5 gives NotFound,
		/// and 0 to 4 go on.
		/// </summary>
		private ABStatus GetValueFromItem(ABPair filter)
		{
			// A filter that asks for all answers has no single item number to read.
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.NotHandled;
			}

			if ((ABID)filter.Question.QuestionID != ABID.AnswerPLCompareItemNum)
			{
				return ABStatus.NotHandled;
			}

			ABPair nextFilter = filter.Next;

			if (nextFilter == null)
			{
				return ABStatus.NotHandled;
			}

			Int32 itemNum = filter.Answer.GetInt();

			if (itemNum < 0 || itemNum >= _results.ItemCombinedResults.Count)
			{
				return ABStatus.NotFound;
			}

			return GetValueFromItem(nextFilter, itemNum);
		}

		/// <summary>
		/// The side link must belong to the price-list question and must end the chain, so any
		/// deeper link gives NotHandled.
		/// </summary>
		private ABStatus GetValueFromItem(ABPair filter, Int32 itemNum)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.NotHandled;
			}

			if ((ABID)filter.Question.QuestionID != ABID.AnswerPLCompItems)
			{
				return ABStatus.NotHandled;
			}

			ABPair nextFilter = filter.Next;
			if (nextFilter != null)
			{
				return ABStatus.NotHandled;
			}

			ABID answerID = (ABID)filter.AnswerID;

			switch (answerID)
			{
				case ABID.AnswerPLCompSourceItem:
					{
						return GetValueFromSourceItem(itemNum);
					}
				case ABID.AnswerPLCompTargetItem:
					{
						return GetValueFromTargetItem(itemNum);
					}
				default:
					{
						return ABStatus.NotHandled;
					}
			}
		}

		/// <summary>
		/// An entry with an item result is read at item level. Otherwise its item-activity result
		/// is used.
		/// </summary>
		private ABStatus GetValueFromSourceItem(Int32 itemNum)
		{
			PLCompareItemCombinedResult itemCombinedResult = _results.ItemCombinedResults[itemNum];

			if (itemCombinedResult.ItemResult != null)
			{
				return GetValueFromSourceItem(itemCombinedResult.ItemResult);
			}
			else
			{
				return GetValueFromSourceItemAct(itemCombinedResult.ItemActResult);
			}
		}

		private ABStatus GetValueFromTargetItem(Int32 itemNum)
		{
			PLCompareItemCombinedResult itemCombinedResult = _results.ItemCombinedResults[itemNum];

			if (itemCombinedResult.ItemResult != null)
			{
				return GetValueFromTargetItem(itemCombinedResult.ItemResult);
			}
			else
			{
				return GetValueFromTargetItemAct(itemCombinedResult.ItemActResult);
			}
		}

		/// <summary>
		/// Shared lookup for both sides and both result kinds. Item fields come from the item
		/// document, and price fields come from the given prices. Any question not listed here
		/// returns NotHandled.
		/// </summary>
		private ABStatus GetValueFromItem(ItemDoc item, ItemActivityPrices prices)
		{
			// Text answers come from item fields passed through the translator. Price answers are
			// returned straight from the given prices.
			switch (QuestionID)
			{
				case ABID.QuestionPLCompCategory:
					{
						String value = _translator.CatCodeToDisplay(item.Category);
						_answer = value;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompSelector:
					{
						String value = _translator.SelCodeToDisplay(item.Category, item.Selector);
						_answer = value;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompItemCode:
					{
						// The item code is built from category and selector before it is
						// translated.
						String value = _translator.ItemCodeToDisplay(Item.BuildCode(item.Category, item.Selector));
						_answer = value;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompActivity:
					{
						String value = _translator.ActCodeToDisplay(item.DefaultActivity);
						_answer = value;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompDescription:
					{
						String value = _translator.ItemDescToDisplay(item.Category, item.Selector, item.Description);
						_answer = value;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompLabormaterial:
					{
						_answer = prices.Material;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompLaborequipment:
					{
						_answer = prices.Equipment;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompLaborprice:
					{
						_answer = prices.Total;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompLaborunit:
					{
						String value = item.Unit;

						value = _translator.UnitCodeToDisplay(value);

						_answer = value;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompLabormarketcond:
					{
						_answer = prices.MarketConditions;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompLaborbase:
					{
						_answer = prices.LaborBase;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompLaborburden:
					{
						_answer = prices.LaborBurden;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompLaborMarkup:
					{
						_answer = prices.LaborMarkup;
						return ABStatus.OK;
					}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Reloads the item and its default-activity prices only when the cache is empty or holds
		/// another category or selector. A failed lookup or null prices gives NotFound, and the
		/// cache then keeps whatever the failed call left in it.
		/// </summary>
		private ABStatus GetValueFromSourceItem(PLCompareItemResult result)
		{
			if (_sourceItem == null || _sourceItem.Category != result.Cat || _sourceItem.Selector != result.Sel)
			{
				if (!_info.Source.GetItem(result.Cat, result.Sel, out _sourceItem))
				{
					return ABStatus.NotFound;
				}

				_sourceItemActivityPrices = _info.Source.GetDefaultActPrices(_sourceItem);

				if (_sourceItemActivityPrices == null)
				{
					return ABStatus.NotFound;
				}
			}

			switch (QuestionID)
			{
				case ABID.QuestionPLCompMergeStatus:
					{
						// Merge status on the source side is true when the item exists in the
						// source alone or in both.
						if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
						{
							_answer = true;
						}
						else
						{
							_answer = false;
						}
						return ABStatus.OK;
					}
			}

			// Any other question uses the cached item and prices through the shared lookup.
			return GetValueFromItem(_sourceItem, _sourceItemActivityPrices);
		}

		/// <summary>
		/// Same as the source-side item path, but it reads from the target. Merge status is true
		/// for Target or Both.
		/// </summary>
		private ABStatus GetValueFromTargetItem(PLCompareItemResult result)
		{
			if (_targetItem == null || _targetItem.Category != result.Cat || _targetItem.Selector != result.Sel)
			{
				if (!_info.Target.GetItem(result.Cat, result.Sel, out _targetItem))
				{
					return ABStatus.NotFound;
				}

				_targetItemActivityPrices = _info.Target.GetDefaultActPrices(_targetItem);

				if (_targetItemActivityPrices == null)
				{
					return ABStatus.NotFound;
				}
			}

			switch (QuestionID)
			{
				case ABID.QuestionPLCompMergeStatus:
					{
						_answer = result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both;
						return ABStatus.OK;
					}
			}

			return GetValueFromItem(_targetItem, _targetItemActivityPrices);
		}

		/// <summary>
		/// Uses a two-stage cache. Loading another item clears the cached activity, so the second
		/// check then reloads it. Activity prices are refreshed only when the activity itself is
		/// reloaded.
		/// </summary>
		private ABStatus GetValueFromSourceItemAct(PLCompareItemActResult result)
		{
			if (_sourceItem == null || _sourceItem.Category != result.Cat || _sourceItem.Selector != result.Sel)
			{
				if (!_info.Source.GetItem(result.Cat, result.Sel, out _sourceItem))
				{
					return ABStatus.NotFound;
				}

				_sourceItemAct = null;
			}

			// This also runs when the item stayed the same but the result names another activity
			// of it.
			if (_sourceItemAct == null || _sourceItemAct.Act != result.Act)
			{
				if (!_sourceItem.Get(result.Act, out _sourceItemAct))
				{
					return ABStatus.NotFound;
				}

				_sourceItemActivityPrices = _info.Source.GetItemActivityPrices(_sourceItemAct);
			}

			switch (QuestionID)
			{
				case ABID.QuestionPLCompActivity:
					{
						// This answers with the result's own activity, not the item's default
						// activity used by the shared lookup.
						String value = _translator.ActCodeToDisplay(_sourceItemAct.Act);
						_answer = value;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompMergeStatus:
					{
						if (result.ExistsIn == PLCompareExistsIn.Both || result.ExistsIn == PLCompareExistsIn.Source)
						{
							_answer = true;
						}
						else
						{
							_answer = false;
						}
						return ABStatus.OK;
					}
			}

			return GetValueFromItem(_sourceItem, _sourceItemActivityPrices);
		}

		/// <summary>
		/// Same as the source-side activity path, but it reads from the target.
		/// </summary>
		private ABStatus GetValueFromTargetItemAct(PLCompareItemActResult result)
		{
			if (_targetItem == null || _targetItem.Category != result.Cat || _targetItem.Selector != result.Sel)
			{
				if (!_info.Target.GetItem(result.Cat, result.Sel, out _targetItem))
				{
					return ABStatus.NotFound;
				}

				_targetItemAct = null;
			}

			if (_targetItemAct == null || _targetItemAct.Act != result.Act)
			{
				if (!_targetItem.Get(result.Act, out _targetItemAct))
				{
					return ABStatus.NotFound;
				}

				_targetItemActivityPrices = _info.Target.GetItemActivityPrices(_targetItemAct);
			}

			switch (QuestionID)
			{
				case ABID.QuestionPLCompActivity:
					{
						String value = _translator.ActCodeToDisplay(_targetItemAct.Act);
						_answer = value;
						return ABStatus.OK;
					}
				case ABID.QuestionPLCompMergeStatus:
					{
						_answer = result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both;
						return ABStatus.OK;
					}
			}

			return GetValueFromItem(_targetItem, _targetItemActivityPrices);
		}

		/// <summary>
		/// Only an iterate-over question that is the last link is handled, and only for the
		/// item-number answer.
		/// </summary>
		protected override ABStatus GetNextValue([NotNull] ABPair filter)
		{
			if ((ABID)filter.Question.QuestionID != ABID.QuestionIterateOver)
			{
				return ABStatus.NotHandled;
			}

			ABPair nextFilter = filter.Next;
			if (nextFilter != null)
			{
				return ABStatus.NotHandled;
			}

			ABID answerID = (ABID)filter.AnswerID;

			switch (answerID)
			{
				case ABID.AnswerPLCompareItemNum:
					{
						return GetNextValueFromItem();
					}

			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Each call returns the next unmerged item number. The first call (ItemNum 0) starts at 0.
		/// Later calls start one past LastAnswer, which the previous call stored in _abEnum.
		/// </summary>
		public ABStatus GetNextValueFromItem()
		{
			if (QuestionID != ABID.AnswerPLCompareItemNum)
			{
				return ABStatus.NotHandled;
			}

			Int32 start;

			if (_abEnum.ItemNum == 0)
			{
				start = 0;
			}
			else
			{
				// The checked cast and add throw OverflowException instead of wrapping to a
				// negative start.
				start = checked((Int32)_abEnum.LastAnswer + 1);
			}

			PLCompareItemCombinedResults itemCombinedResults = _results.ItemCombinedResults;
			Int32 count = itemCombinedResults.Count;

			for (Int32 i = start; i < count; i = checked(i + 1))
			{
				// Merged entries are skipped, so the iteration returns only unmerged items. For
				// example, if entries 0 and 2 are unmerged and 1 is merged, the calls return 0,
				// then 2, then EndOfList.
				if (itemCombinedResults[i].Merged)
				{
					continue;
				}

				// Stored so the next call resumes just after this entry.
				_abEnum.LastAnswer = i;
				_answer = i;

				return ABStatus.OK;
			}

			// EndOfList here tells the caller the iteration has finished, with no further
			// unmerged items.
			return ABStatus.EndOfList;
		}
	}
}
