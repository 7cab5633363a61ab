/*
 * Answers prior-condition questions by reading IConditionsDoc.PriorCondition on every call.
 * GetValue maps the question ID to the raw enum or to one of four flags, each true only when the
 * condition equals that one value. Any other ID leaves answer null and returns NotHandled.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB
{
	public class ConditionsAB : IAnswerBase
	{
		#region Member Variables
		private EstDataBase _estData;
		private IConditionsDoc _conditionsDoc;
		#endregion Member Variables
		#region Constructors
		public ConditionsAB(EstDataBase estData, IConditionsDoc conditionsDoc)
		{
			_estData = estData;
			_conditionsDoc = conditionsDoc;
		}

		#endregion Constructors

		#region IAnswerBase Members
		/// <summary>
		/// Ignores the filter entirely, including AllAnswers, and is virtual so a subclass can
		/// change or extend the ID mapping.
		/// </summary>
		public virtual ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
		{
			switch ((ABID) question.QuestionID)
			{
				case ABID.CONDITION:
					answer = Condition;
					return ABStatus.OK;
				case ABID.POOR:
					answer = Poor;
					return ABStatus.OK;
				case ABID.FAIR:
					answer = Fair;
					return ABStatus.OK;
				case ABID.GOOD:
					answer = Good;
					return ABStatus.OK;
				case ABID.VERY_GOOD:
					answer = VeryGood;
					return ABStatus.OK;
			}
			answer = null;
			return ABStatus.NotHandled;
		}

		#endregion IAnswerBase Members

		#region Properties
		public PriorConditionEnum Condition
		{
			get { return _conditionsDoc.PriorCondition; }
		}

		public bool Poor
		{
			// Example: with PriorCondition set to Fair, only Fair is true and Poor, Good and
			// VeryGood are false; a value outside these four makes all four flags false.
			get { return _conditionsDoc.PriorCondition == PriorConditionEnum.Poor; }
		}

		public bool Fair
		{
			get { return _conditionsDoc.PriorCondition == PriorConditionEnum.Fair; }
		}

		public bool Good
		{
			get { return _conditionsDoc.PriorCondition == PriorConditionEnum.Good; }
		}

		public bool VeryGood
		{
			get { return _conditionsDoc.PriorCondition == PriorConditionEnum.VeryGood; }
		}

		#endregion Properties
	}
}
