/*
 * Answers report questions about a comparison of up to two catalog items by walking an ABPair
 * filter chain into a MILFeaturesAccum, which must already hold its loaded items and features. The
 * first filter level picks either an item branch or the feature list. The second level picks item
 * 1 or 2, or a feature index, and the question ID then selects which field is written to _answer.
 * GetNextValue enumerates feature indexes so a report can loop over every feature row.
 */
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;

namespace Ixrerio.Rpt.ProjAB
{
	public class MILFeaturesAB : AnswerBase
	{
		readonly MILFeaturesAccum _milFeaturesAccum;

		public MILFeaturesAB(MILFeaturesAccum milFeaturesAccum)
		{
			_milFeaturesAccum = milFeaturesAccum;
		}

		protected override ABStatus GetValue([NotNull] ABPair filter)
		{
			var topLevelFilterCheck = TopLevelFilterCheck(filter);
			if (topLevelFilterCheck != ABStatus.OK) return topLevelFilterCheck;
			ABPair nextFilter = filter.Next;
			switch ((ABID) filter.AnswerID)
			{
				case ABID.MILFeaturesMilItemID:
					if (nextFilter == null)
					{
						// With no deeper filter, only the "has value" question is answered,
						// reporting whether a second item was loaded.
						if (QuestionID == ABID.MILFeaturesNumMilItemsHasValue)
						{
							_answer = _milFeaturesAccum.Item2 != null;
							return ABStatus.OK;
						}
						return ABStatus.NotHandled;
					}
					return GetValueFromMilItem(nextFilter);
				// The feature list needs an index filter beneath it, so without one the filter is
				// incomplete.
				case ABID.MILFeaturesFeaturesListID: return nextFilter == null ? ABStatus.IncompleteFilter : GetValueFromFeatures(nextFilter);
				default: return ABStatus.NotHandled;
			}
		}

		private ABStatus GetValueFromMilItem(ABPair filter)
		{
			SearchResultItemAccumed milItem;
			switch ((ABID) filter.Question.QuestionID)
			{
				case ABID.MILFeaturesMilItem1ID: milItem = _milFeaturesAccum.Item1; break;
				case ABID.MILFeaturesMilItem2ID: milItem = _milFeaturesAccum.Item2; break;
				default: return ABStatus.InvalidAnswer;
			}
			// A missing item, such as item 2 when none was loaded, makes the answer invalid rather
			// than empty.
			if (milItem == null) return ABStatus.InvalidAnswer;
			if (filter.Next != null) return ABStatus.NotHandled;
			switch (QuestionID)
			{
				case ABID._M2MILFeaturesItemDescr: _answer = milItem.Desc; return ABStatus.OK;
				case ABID.MILFeaturesItemModel: _answer = milItem.Model; return ABStatus.OK;
				case ABID.MILFeaturesItemBrand: _answer = milItem.Brand; return ABStatus.OK;
				case ABID.MILFeaturesItemStore: _answer = milItem.Store; return ABStatus.OK;
				case ABID.MILFeaturesItemStoreURL: _answer = milItem.GetRTFFormattedStoreURL(); return ABStatus.OK;
				case ABID.MILFeaturesItemStoreAndURL: _answer = milItem.GetRTFFormatedStoreAndURL(); return ABStatus.OK;
				case ABID.MILFeaturesItemPrice: _answer = milItem.Price; return ABStatus.OK;
				case ABID.MILFeaturesItemFeatureHeader: _answer = milItem.FeatureHeader; return ABStatus.OK;
				default: return ABStatus.NotHandled;
			}
		}

		private ABStatus GetValueFromFeatures(ABPair filter)
		{
			if ((ABID) filter.Question.QuestionID != ABID.MILFeaturesFeaturesListID) return ABStatus.NotHandled;
			// The filter's answer is a zero-based feature index; GetFeature returns null past the
			// end, for example index 5 when there are 5 features.
			int item = filter.Answer.GetInt();
			MilFeatureAccumed thisFeature = _milFeaturesAccum.GetFeature(item);
			if (thisFeature == null) return ABStatus.InvalidAnswer;
			ABPair nextFilter = filter.Next;
			if (nextFilter != null) return ABStatus.NotHandled;
			switch (QuestionID)
			{
				case ABID._M2MILFeaturesItemDescr: _answer = thisFeature.Desc; return ABStatus.OK;
				case ABID.MILFeaturesMilItem1ID: _answer = thisFeature.Item1Value; return ABStatus.OK;
				case ABID.MILFeaturesMilItem2ID: _answer = thisFeature.Item2Value; return ABStatus.OK;
				default: return ABStatus.NotHandled;
			}
		}

		protected override ABStatus GetNextValue([NotNull] ABPair filter)
		{
			var topLevelFilterCheck = TopLevelFilterCheck(filter);
			if (topLevelFilterCheck != ABStatus.OK) return topLevelFilterCheck;
			if (filter.Next != null) return ABStatus.NotHandled;
			if ((ABID) filter.AnswerID == ABID.MILFeaturesFeaturesListID)
			{
				// Indexes count up from the enumerator position; with 3 features, items 0 to 2
				// succeed and item 3 returns InvalidAnswer.
				int nextItem = _abEnum.ItemNum;
				if (nextItem < _milFeaturesAccum.FeatureCount)
				{
					_answer = nextItem;
					return ABStatus.OK;
				}
				return ABStatus.InvalidAnswer;
			}
			return ABStatus.NotHandled;
		}

	}
}
