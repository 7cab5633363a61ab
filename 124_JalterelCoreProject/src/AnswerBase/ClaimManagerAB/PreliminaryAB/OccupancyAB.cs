/*
 * Answers occupancy questions by reading the report's Occupancy document on each call. Without a
 * next filter pair, the question picks one of four level flags. A next pair with ID FLOORS hands
 * the question to a lazily created floors answer base that reports the floor count. All-answers
 * requests and unrecognised IDs return NotHandled with a null answer.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB
{
	//ClaimMgr.OccupancyAB
	public class OccupancyAB : IAnswerBase
	{
		#region Member Variables
		private EstDataBase _estData;
		private IOccupancyDoc _occupancyDoc;
		private FloorsAB _floors;
		#endregion Member Variables
		#region Constructors
		public OccupancyAB(EstDataBase estData, IPreliminaryRptDoc preliminaryRptDoc)
		{
			_estData = estData;
			_occupancyDoc = preliminaryRptDoc.Occupancy;
		}

		#endregion Constructors

		#region IAnswerBase Members
		public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
		{
			answer = null;
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.NotHandled;
			}
			ABPair nextPair = filter.Next;
			if (nextPair == null)
			{
				switch ((ABID) question.QuestionID)
				{
					case ABID.BASEMENT:
						answer = Basement;
						return ABStatus.OK;
					case ABID.FIRST:
						answer = First;
						return ABStatus.OK;
					case ABID.SECOND:
						answer = Second;
						return ABStatus.OK;
					case ABID.SPLIT_LEVEL:
						answer = SplitLevel;
						return ABStatus.OK;
				}
			}
			else
			{
				// Unlike the switch-based routing in the other answer bases, only FLOORS is
				// accepted as a next pair; any other ID falls through to NotHandled.
				if (nextPair.Question.QuestionID == (int) ABID.FLOORS)
				{
					return Floors.GetValue(nextPair, question, out answer);
				}
			}
			return ABStatus.NotHandled;
		}

		#endregion IAnswerBase Members

		#region Properties
		//ClaimMgr.OccupancyAB.Floors
		public FloorsAB Floors
		{
			// Created on first read with the same occupancy document, then reused for later calls.
			get { return _floors ?? (_floors = new FloorsAB(_occupancyDoc)); }
		}

		//ClaimMgr.OccupancyAB.Basement
		public bool Basement
		{
			get { return _occupancyDoc.Basement; }
		}

		//ClaimMgr.OccupancyAB.First
		public bool First
		{
			get { return _occupancyDoc.First; }
		}

		//ClaimMgr.OccupancyAB.Second
		public bool Second
		{
			get { return _occupancyDoc.Second; }
		}

		//ClaimMgr.OccupancyAB.SplitLevel
		public bool SplitLevel
		{
			get { return _occupancyDoc.SplitLevel; }
		}

		#endregion Properties
		#region classes
		//ClaimMgr.OccupancyAB.FloorsAB
		public class FloorsAB
		{
			#region Member Variables
			private IOccupancyDoc _occupancyDoc;
			#endregion Member Variables
			#region Constructors
			public FloorsAB(IOccupancyDoc occupancyDoc)
			{
				_occupancyDoc = occupancyDoc;
			}

			#endregion Constructors
			#region Properties
			/// <summary>
			/// Returns the enum as stored; the One, Two and Three flags below are each derived from
			/// this same value.
			/// </summary>
			public NumberOfFloorsEnum Floors
			{
				get { return _occupancyDoc.Floors; }
			}

			public bool One
			{
				get { return _occupancyDoc.Floors == NumberOfFloorsEnum.One; }
			}

			public bool Two
			{
				get { return _occupancyDoc.Floors == NumberOfFloorsEnum.Two; }
			}

			/// <summary>
			/// Three compares against ThreeOrMore, not an exact three. Example: with Floors set to
			/// Two, One is false, Two is true and Three is false.
			/// </summary>
			public bool Three
			{
				get { return _occupancyDoc.Floors == NumberOfFloorsEnum.ThreeOrMore; }
			}

			#endregion Properties
			/// <summary>
			/// No AllAnswers test here; OccupancyAB checks only the outer filter before routing, so
			/// a next pair whose answer asks for all answers is still answered.
			/// </summary>
			public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
			{
				switch ((ABID) question.QuestionID)
				{
					case ABID.FLOORS:
						answer = Floors;
						return ABStatus.OK;
					case ABID.ONE:
						answer = One;
						return ABStatus.OK;
					case ABID.TWO:
						answer = Two;
						return ABStatus.OK;
					case ABID.THREE:
						answer = Three;
						return ABStatus.OK;
				}
				answer = null;
				return ABStatus.NotHandled;
			}
		}

		#endregion classes
	}
}
