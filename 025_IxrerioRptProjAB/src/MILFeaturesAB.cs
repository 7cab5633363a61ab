using Core.Data;
using Core.Rpt.Data;
using Core.Sys;

namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// Answers report questions about two compared products and their list of shared and differing
	/// features.
	/// </summary>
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
			if (topLevelFilterCheck != ABStatus.Ok) return topLevelFilterCheck;
			ABPair nextFilter = filter.Next;
			switch ((ABID) filter.AnswerID)
			{
				case ABID.MILFeaturesMilItemID:
					// With no further filter, only the has-second-item question is valid; it is
					// true when a second product was loaded.
					if (nextFilter == null)
					{
						if (QuestionID == ABID.MILFeaturesNumMilItemsHasValue)
						{
							_answer = _milFeaturesAccum.Item2 != null;
							return ABStatus.Ok;
						}
						return ABStatus.Invalid;
					}
					return GetValueFromMilItem(nextFilter);
				case ABID.MILFeaturesFeaturesListID: return GetValueFromFeatures(nextFilter);
				default: return ABStatus.Invalid;
			}
		}

		private ABStatus GetValueFromMilItem(ABPair filter)
		{
			SearchResultItemAccumed milItem;
			switch ((ABID) filter.Question.QuestionID)
			{
				case ABID.MILFeaturesMilItem1ID: milItem = _milFeaturesAccum.Item1; break;
				case ABID.MILFeaturesMilItem2ID: milItem = _milFeaturesAccum.Item2; break;
				// An unknown slot or an unloaded product yields ShortAnswer rather than Invalid.
				default: return ABStatus.ShortAnswer;
			}
			if (milItem == null) return ABStatus.ShortAnswer;
			if (filter.Next != null) return ABStatus.Invalid;
			switch (QuestionID)
			{
				case ABID._M2MILFeaturesItemDescr: _answer = milItem.Desc; return ABStatus.Ok;
				case ABID.MILFeaturesItemModel: _answer = milItem.Model; return ABStatus.Ok;
				case ABID.MILFeaturesItemBrand: _answer = milItem.Brand; return ABStatus.Ok;
				case ABID.MILFeaturesItemStore: _answer = milItem.Store; return ABStatus.Ok;
				case ABID.MILFeaturesItemStoreURL: _answer = milItem.GetRTFFormattedStoreURL(); return ABStatus.Ok;
				case ABID.MILFeaturesItemStoreAndURL: _answer = milItem.GetRTFFormatedStoreAndURL(); return ABStatus.Ok;
				case ABID.MILFeaturesItemPrice: _answer = milItem.Price; return ABStatus.Ok;
				case ABID.MILFeaturesItemFeatureHeader: _answer = milItem.FeatureHeader; return ABStatus.Ok;
				default: return ABStatus.Invalid;
			}
		}

		private ABStatus GetValueFromFeatures(ABPair filter)
		{
			if ((ABID) filter.Question.QuestionID != ABID.MILFeaturesFeaturesListID) return ABStatus.Invalid;
			// The answer value is the feature's zero-based index into the accumulated list.
			int item = filter.Answer.GetInt();
			MilFeatureAccumed thisFeature = _milFeaturesAccum.GetFeature(item);
			if (thisFeature == null) return ABStatus.ShortAnswer;
			ABPair nextFilter = filter.Next;
			if (nextFilter != null) return ABStatus.Invalid;
			switch (QuestionID)
			{
				case ABID._M2MILFeaturesItemDescr: _answer = thisFeature.Desc; return ABStatus.Ok;
				case ABID.MILFeaturesMilItem1ID: _answer = thisFeature.Item1Value; return ABStatus.Ok;
				case ABID.MILFeaturesMilItem2ID: _answer = thisFeature.Item2Value; return ABStatus.Ok;
				default: return ABStatus.Invalid;
			}
		}

		/// <summary>
		/// Enumerates feature indices 0 to FeatureCount - 1 and gives ShortAnswer once the end is
		/// reached.
		/// </summary>
		protected override ABStatus GetNextValue([NotNull] ABPair filter)
		{
			var topLevelFilterCheck = TopLevelFilterCheck(filter);
			if (topLevelFilterCheck != ABStatus.Ok) return topLevelFilterCheck;
			if (filter.Next != null) return ABStatus.Invalid;
			if ((ABID) filter.AnswerID == ABID.MILFeaturesFeaturesListID)
			{
				int nextItem = _abEnum.ItemNum;
				if (nextItem < _milFeaturesAccum.FeatureCount)
				{
					_answer = nextItem;
					return ABStatus.Ok;
				}
				return ABStatus.ShortAnswer;
			}
			return ABStatus.Invalid;
		}

	}
}
