/*
 * Answers exterior-structure questions by mapping each question ID to a property that reads the
 * report's ExteriorStructure document live. Six IDs yield bools for construction types, and DESC
 * yields the description string. A request for all answers, or any other ID, returns NotHandled
 * with answer null. The filter is used only for that all-answers test, since this answer base has
 * no nested children.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB
{
	//	CLAIMMGR.VBP
	//ClaimMgr.ExtStructAB
	public class ExtStructAB : IAnswerBase
	{
		#region Member Variables
		private EstDataBase _estData;
		private IExtStructDoc _extStructDoc;
		#endregion Member Variables

		#region Constructors
		public ExtStructAB(EstDataBase estData, IPreliminaryRptDoc preliminaryRptDoc)
		{
			_estData = estData;
			_extStructDoc = preliminaryRptDoc.ExteriorStructure;
		}

		#endregion Constructors

		#region IAnswerBase Members
		public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
		{
			// Set first so that every NotHandled path, including the early all-answers return,
			// satisfies the out parameter with null.
			answer = null;
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.NotHandled;
			}
			switch ((ABID) question.QuestionID)
			{
				// OTHER and DESC are separate questions: one yields the bool flag, the other the
				// Description string.
				case ABID.BRICK_STONE:
					answer = BrickStone;
					return ABStatus.OK;
				case ABID.CONC_BLOCK:
					answer = ConcreteBlock;
					return ABStatus.OK;
				case ABID.DESC:
					answer = Description;
					return ABStatus.OK;
				case ABID.OTHER:
					answer = Other;
					return ABStatus.OK;
				case ABID.REINF_CONC:
					answer = ReinforcedConcrete;
					return ABStatus.OK;
				case ABID.STEEL_GLASS:
					answer = SteelGlass;
					return ABStatus.OK;
				case ABID.WOOD_STUD:
					answer = WoodStud;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		#endregion IAnswerBase Members

		#region Properties
		//ClaimMgr.ExtStructAB.BrickStone
		public bool BrickStone
		{
			get { return _extStructDoc.BrickOrStone; }
		}

		//ClaimMgr.ExtStructAB.ConcreteBlock
		public bool ConcreteBlock
		{
			get { return _extStructDoc.ConcreteBlock; }
		}

		//ClaimMgr.ExtStructAB.Description
		public string Description
		{
			get { return _extStructDoc.Description; }
		}

		//ClaimMgr.ExtStructAB.Other
		public bool Other
		{
			get { return _extStructDoc.Other; }
		}

		//ClaimMgr.ExtStructAB.ReinforcedConcrete
		public bool ReinforcedConcrete
		{
			get { return _extStructDoc.ReinforcedConcrete; }
		}

		//ClaimMgr.ExtStructAB.SteelGlass
		public bool SteelGlass
		{
			// SteelGlass exposes the document's SteelAndGlass field under a shorter name.
			get { return _extStructDoc.SteelAndGlass; }
		}

		//ClaimMgr.ExtStructAB.WoodStud
		public bool WoodStud
		{
			get { return _extStructDoc.WoodStud; }
		}

		#endregion Properties
	}
}
