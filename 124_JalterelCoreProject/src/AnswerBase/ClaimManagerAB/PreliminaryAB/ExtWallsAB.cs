/*
 * Answers exterior-wall questions by reading the report's ExteriorWalls document on each call.
 * GetValue turns a question ID into one of seven siding or finish flags, or into the description
 * string. It declines with NotHandled and a null answer when all answers are requested or the ID
 * is unknown. Nested filter pairs are ignored, so only the question decides the result.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB
{
	//ClaimMgr.ExtWallsAB
	public class ExtWallsAB : IAnswerBase
	{
		#region Member Variables
		private EstDataBase _estData;
		private IExtWallsDoc _extWallsDoc;
		#endregion Member Variables

		#region Constructors
		public ExtWallsAB(EstDataBase estData, IPreliminaryRptDoc preliminaryRptDoc)
		{
			_estData = estData;
			_extWallsDoc = preliminaryRptDoc.ExteriorWalls;
		}

		#endregion Constructors

		#region IAnswerBase Members
		public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
		{
			// Assigned before the all-answers test so the early return still satisfies the out
			// parameter.
			answer = null;
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.NotHandled;
			}
			switch ((ABID) question.QuestionID)
			{
				// OTHER and DESC are the same ABID members used by other answer bases; their
				// meaning depends on which answer base the caller routed to.
				case ABID.METAL:
					answer = Metal;
					return ABStatus.OK;
				case ABID.DESC:
					answer = Description;
					return ABStatus.OK;
				case ABID.STONE_BRICK:
					answer = StoneBrick;
					return ABStatus.OK;
				case ABID.OTHER:
					answer = Other;
					return ABStatus.OK;
				case ABID.STUCCO:
					answer = Stucco;
					return ABStatus.OK;
				case ABID.UNFINISHED:
					answer = Unfinished;
					return ABStatus.OK;
				case ABID.VINYL:
					answer = Vinyl;
					return ABStatus.OK;
				case ABID.WOOD:
					answer = Wood;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		#endregion IAnswerBase Members

		#region Properties
		//ClaimMgr.ExtWallsAB.Metal
		public bool Metal
		{
			// The property names differ from the document's: Metal, StoneBrick, Vinyl and Wood
			// read MetalSiding, StoneBrickVeneer, VinylSiding and WoodSiding.
			get { return _extWallsDoc.MetalSiding; }
		}

		//ClaimMgr.ExtWallsAB.Description
		public string Description
		{
			get { return _extWallsDoc.Description; }
		}

		//ClaimMgr.ExtWallsAB.StoneBrick
		public bool StoneBrick
		{
			get { return _extWallsDoc.StoneBrickVeneer; }
		}

		//ClaimMgr.ExtWallsAB.Other
		public bool Other
		{
			get { return _extWallsDoc.Other; }
		}

		//ClaimMgr.ExtWallsAB.Stucco
		public bool Stucco
		{
			get { return _extWallsDoc.Stucco; }
		}

		//ClaimMgr.ExtWallsAB.Unfinished
		public bool Unfinished
		{
			get { return _extWallsDoc.Unfinished; }
		}

		//ClaimMgr.ExtWallsAB.Vinyl
		public bool Vinyl
		{
			get { return _extWallsDoc.VinylSiding; }
		}

		//ClaimMgr.ExtWallsAB.Wood
		public bool Wood
		{
			get { return _extWallsDoc.WoodSiding; }
		}

		#endregion Properties
	}
}
