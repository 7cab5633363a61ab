/*
 * Routes contents questions to one of three nested answer bases, chosen by the question ID of the
 * filter's next pair rather than by the question itself. The condition, location and type answers
 * all read the same contents document, taken from the report at construction. The children are
 * created on first use and then reused, but they hold no copies, so every answer reflects the
 * document's state at call time. Without a next pair, or when the filter asks for all answers,
 * nothing is answered here.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB
{
	//CLAIMMGR.VBP
	//ClaimMgr.ContentsAB
	public class ContentsAB : IAnswerBase
	{
		#region Member Variables
		private EstDataBase _estData;
		private IContentsDoc _contentsDoc;
		/// <summary>
		/// These three are filled lazily by the Condition, Location and Type properties and stay
		/// null until first use.
		/// </summary>
		private ConditionsAB _condition;
		private LocationAB _location;
		private TypeAB _type;
		#endregion Member Variables

		#region Constructors
		public ContentsAB(EstDataBase estData, IPreliminaryRptDoc preliminaryRptDoc)
		{
			_estData = estData;
			_contentsDoc = preliminaryRptDoc.Contents;
		}

		#endregion Constructors

		#region IAnswerBase Members
		public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
		{
			answer = null;
			// A request for all answers is never handled at this level or below.
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.NotHandled;
			}
			// The child receives nextPair as its filter along with the original question. For
			// example, a next pair with ID LOCATION and question BASEMENT returns
			// _contentsDoc.Basement with OK.
			ABPair nextPair = filter.Next;
			if (nextPair != null)
			{
				switch ((ABID) nextPair.Question.QuestionID)
				{
					case ABID.CONDITION:
						return Condition.GetValue(nextPair, question, out answer);
					case ABID.LOCATION:
						return Location.GetValue(nextPair, question, out answer);
					case ABID.TYPE:
						return Type.GetValue(nextPair, question, out answer);
				}
			}
			// Reached when there is no next pair or the next ID is unknown; this class has no
			// answers of its own.
			return ABStatus.NotHandled;
		}

		#endregion IAnswerBase Members

		#region Properties
		//ClaimMgr.ContentsAB.Condition
		public ConditionsAB Condition
		{
			// The contents document is passed as ConditionsAB's conditions document, so the
			// prior-condition answers are read from it.
			get { return _condition ?? (_condition = new ConditionsAB(_estData, _contentsDoc)); }
		}

		//ClaimMgr.ContentsAB.Location
		public LocationAB Location
		{
			get { return _location ?? (_location = new LocationAB(_contentsDoc)); }
		}

		//ClaimMgr.ContentsAB.Type
		public TypeAB Type
		{
			get { return _type ?? (_type = new TypeAB(_contentsDoc)); }
		}
	#endregion Properties

		#region classes
		//CLAIMMGR.VBP
		//	ClaimMgr.ContentsAB.LocationAB
		public class LocationAB
		{
			#region Member Variables
			private IContentsDoc _contentsDoc;

			#endregion Member Variables
			#region Constructors
			public LocationAB(IContentsDoc contentsDoc)
			{
				_contentsDoc = contentsDoc;
			}

			#endregion Constructors
			#region Properties
			public bool Basement
			{
				get { return _contentsDoc.Basement; }
			}

			public bool BasementFirst
			{
				get { return _contentsDoc.BasementAndFirstFloor; }
			}

			public bool First
			{
				get { return _contentsDoc.FirstFloor; }
			}

			public bool FirstAbove
			{
				get { return _contentsDoc.FirstFloorAndAbove; }
			}

			public bool Second
			{
				get { return _contentsDoc.SecondFloorAndAbove; }
			}

			#endregion Properties
			/// <summary>
			/// Does not check the filter; the AllAnswers test runs only in ContentsAB before
			/// routing here, against the outer pair.
			/// </summary>
			public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
			{
				switch ((ABID) question.QuestionID)
				{
					case ABID.BASEMENT:
						answer = Basement;
						return ABStatus.OK;
					case ABID.BSMT_FIRST:
						answer = BasementFirst;
						return ABStatus.OK;
					case ABID.FIRST:
						answer = First;
						return ABStatus.OK;
					case ABID.FIRST_ABOVE:
						answer = FirstAbove;
						return ABStatus.OK;
					case ABID.SECOND:
						answer = Second;
						return ABStatus.OK;
				}
				answer = null;
				return ABStatus.NotHandled;
			}
		}

		//CLAIMMGR.VBP
		//ClaimMgr.ContentsAB.TypeAB
		public class TypeAB
		{
			#region Member Variables
			private IContentsDoc _contentsDoc;
			#endregion Member Variables

			#region Constructors
			public TypeAB(IContentsDoc contentsDoc)
			{
				_contentsDoc = contentsDoc;
			}

			#endregion Constructors

			#region Properties
			public bool Household
			{
				get { return _contentsDoc.Household; }
			}

			public bool Other
			{
				get { return _contentsDoc.OtherThanHousehold; }
			}

			#endregion Properties
			public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
			{
				switch ((ABID) question.QuestionID)
				{
					case ABID.OTHER:
						answer = Other;
						return ABStatus.OK;
					case ABID.HOUSEHOLD:
						answer = Household;
						return ABStatus.OK;
				}
				answer = null;
				return ABStatus.NotHandled;
			}
		}
		#endregion classes
	}
}
