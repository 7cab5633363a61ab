/*
 * Answers foundation questions through a two-level lookup. With no next filter pair, only the
 * description is answered directly. Otherwise the next pair's question ID picks the piers, piles
 * or walls answer base, which maps the original question to a flag or the other-text of its own
 * sub-document. Each child is built on first request and reused, holding the sub-document
 * Foundation returned at that moment. An all-answers request is refused here, and again inside
 * each child, which checks the next pair's answer.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB
{
	//ClaimMgr.FoundationAB
	public class FoundationAB : IAnswerBase
	{
		#region Member Variables
		private EstDataBase _estData;
		private IFoundationDoc _foundationDoc;
		/// <summary>
		/// Cached children, null until the matching property is first read; later reads reuse the
		/// same instance and sub-document reference.
		/// </summary>
		private PiersAB _piers;
		private PilesAB _piles;
		private WallsAB _walls;
		#endregion Member Variables
		#region Constructors
		public FoundationAB(EstDataBase estData, IPreliminaryRptDoc preliminaryRptDoc)
		{
			_estData = estData;
			_foundationDoc = preliminaryRptDoc.Foundation;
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
			// Without a next pair only DESC is answered at this level; any other question falls
			// through to NotHandled.
			ABPair nextPair = filter.Next;
			if (nextPair == null)
			{
				switch ((ABID) question.QuestionID)
				{
					case ABID.DESC:
						answer = Description;
						return ABStatus.OK;
				}
			}
			else
			{
				// The child gets nextPair as its filter, so its own AllAnswers test looks at that
				// pair's answer. Example: next pair PILES with question STEEL returns
				// _foundationDoc.Piles.Steel with OK. Next pair PILES with question DESC returns
				// the piles' OtherDesc, not the foundation Description.
				switch ((ABID) nextPair.Question.QuestionID)
				{
					case ABID.PIERS:
						return Piers.GetValue(nextPair, question, out answer);
					case ABID.PILES:
						return Piles.GetValue(nextPair, question, out answer);
					case ABID.WALLS:
						return Walls.GetValue(nextPair, question, out answer);
				}
			}
			// Also reached for an unknown next-pair ID; in that case the question is not tried
			// against any child.
			return ABStatus.NotHandled;
		}

		#endregion IAnswerBase Members

		#region Properties
		//ClaimMgr.FoundationAB.Description
		public string Description
		{
			get { return _foundationDoc.Description; }
		}

		//ClaimMgr.FoundationAB.Piers
		public PiersAB Piers
		{
			get { return _piers ?? (_piers = new PiersAB(_foundationDoc.Piers)); }
		}

		//ClaimMgr.FoundationAB.Piles
		public PilesAB Piles
		{
			// Only PilesAB also receives the estimate data, because two of its answers are read
			// from it.
			get { return _piles ?? (_piles = new PilesAB(_foundationDoc.Piles, _estData)); }
		}

		//ClaimMgr.FoundationAB.Walls
		public WallsAB Walls
		{
			get { return _walls ?? (_walls = new WallsAB(_foundationDoc.Walls)); }
		}
		#endregion Properties

		#region classes

		//ClaimMgr.FoundationAB.PiersAB
		public class PiersAB
		{
			#region Member Variables
			private IFoundationPiersDoc _foundationPiersDoc;
			#endregion Member Variables
			#region Constructors
			public PiersAB(IFoundationPiersDoc foundationPiersDoc)
			{
				_foundationPiersDoc = foundationPiersDoc;
			}

			#endregion Constructors
			#region Properties
			public bool Brick
			{
				get { return _foundationPiersDoc.Brick; }
			}

			public bool Other
			{
				get { return _foundationPiersDoc.Other; }
			}

			public bool ReinforcedBlock
			{
				get { return _foundationPiersDoc.ReinforcedBlock; }
			}

			public bool ReinforcedConcrete
			{
				get { return _foundationPiersDoc.ReinforcedConcrete; }
			}

			public bool UnreinforcedBlock
			{
				get { return _foundationPiersDoc.UnreinforcedBlock; }
			}

			/// <summary>
			/// DESC at this level returns the piers' OtherDesc, not the foundation-wide
			/// Description.
			/// </summary>
			public string Description
			{
				get { return _foundationPiersDoc.OtherDesc; }
			}

			#endregion Properties

			public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
			{
				answer = null;
				if (filter.Answer.AllAnswers)
				{
					return ABStatus.NotHandled;
				}
				switch ((ABID) question.QuestionID)
				{
					case ABID.BRICK:
						answer = Brick;
						return ABStatus.OK;
					case ABID.OTHER:
						answer = Other;
						return ABStatus.OK;
					case ABID.REINF_BLOCK:
						answer = ReinforcedBlock;
						return ABStatus.OK;
					case ABID.REINF_CONC:
						answer = ReinforcedConcrete;
						return ABStatus.OK;
					case ABID.UNREINF_BLOCK:
						answer = UnreinforcedBlock;
						return ABStatus.OK;
					case ABID.DESC:
						answer = Description;
						return ABStatus.OK;
				}
				answer = null;
				return ABStatus.NotHandled;
			}
		}

		//CLAIMMGR.VBP
		//ClaimMgr.FoundationAB.PilesAB
		public class PilesAB
		{
			#region Member Variables
			private IFoundationPilesDoc _foundationPilesDoc;
			/// <summary>
			/// Needed because ConcreteSlab and WoodPost are not read from the piles document.
			/// </summary>
			private EstDataBase _estData;
			#endregion Member Variables
			#region Constructors
			public PilesAB(IFoundationPilesDoc foundationPilesDoc, EstDataBase estData)
			{
				_foundationPilesDoc = foundationPilesDoc;
				_estData = estData;
			}

			#endregion Constructors
			#region Properties
			public bool Concrete
			{
				get { return _foundationPilesDoc.Concrete; }
			}

			public bool ConcreteSlab
			{
				// Read through the estimate's claim info to the foundation's Other section rather
				// than through _foundationPilesDoc. The value therefore comes from whatever
				// preliminary report the estimate holds when it is read, which need not be the
				// document FoundationAB was built from.
				get { return _estData.Estimate.ClaimInfo.PreliminaryRpt.Foundation.Other.ConcreteSlab; }
			}

			public bool Steel
			{
				get { return _foundationPilesDoc.Steel; }
			}

			public bool Wood
			{
				get { return _foundationPilesDoc.Wood; }
			}

			public bool WoodPost
			{
				// Uses the same path as ConcreteSlab, so _estData and every object along that
				// chain must be non-null when this is read.
				get { return _estData.Estimate.ClaimInfo.PreliminaryRpt.Foundation.Other.WoodPosts; }
			}

			public bool Other
			{
				get { return _foundationPilesDoc.Other; }
			}

			public string Description
			{
				get { return _foundationPilesDoc.OtherDesc; }
			}

			#endregion Properties
			/// <summary>
			/// Answers seven question IDs, five from the piles document and two from the estimate;
			/// any other ID yields NotHandled with a null answer.
			/// </summary>
			public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
			{
				answer = null;
				if (filter.Answer.AllAnswers)
				{
					return ABStatus.NotHandled;
				}
				switch ((ABID) question.QuestionID)
				{
					case ABID.CONCRETE:
						answer = Concrete;
						return ABStatus.OK;
					case ABID.CONCRETE_SLAB:
						answer = ConcreteSlab;
						return ABStatus.OK;
					case ABID.STEEL:
						answer = Steel;
						return ABStatus.OK;
					case ABID.WOOD:
						answer = Wood;
						return ABStatus.OK;
					case ABID.WOOD_POST:
						answer = WoodPost;
						return ABStatus.OK;
					case ABID.OTHER:
						answer = Other;
						return ABStatus.OK;
					case ABID.DESC:
						answer = Description;
						return ABStatus.OK;
				}
				answer = null;
				return ABStatus.NotHandled;
			}
		}

		//ClaimMgr.FoundationAB.WallsAB
		public class WallsAB
		{
			#region Member Variables
			private IFoundationWallsDoc _foundationWallsDoc;
			#endregion Member Variables
			#region Constructors
			public WallsAB(IFoundationWallsDoc foundationWallsDoc)
			{
				_foundationWallsDoc = foundationWallsDoc;
			}

			#endregion Constructors

			#region Properties
			public bool ReinforcedConcrete
			{
				get { return _foundationWallsDoc.ReinforcedConcrete; }
			}

			public bool Block
			{
				get { return _foundationWallsDoc.Block; }
			}

			public bool UnreinforcedBlock
			{
				get { return _foundationWallsDoc.UnreinforcedBlock; }
			}

			/// <summary>
			/// ConcreteShear and Plywood read ReinforcedConcreteShear and TreatedPlywood from the
			/// walls document.
			/// </summary>
			public bool ConcreteShear
			{
				get { return _foundationWallsDoc.ReinforcedConcreteShear; }
			}

			public bool Plywood
			{
				get { return _foundationWallsDoc.TreatedPlywood; }
			}

			public bool Brick
			{
				get { return _foundationWallsDoc.Brick; }
			}

			public bool Other
			{
				get { return _foundationWallsDoc.Other; }
			}

			public string Description
			{
				get { return _foundationWallsDoc.OtherDesc; }
			}

			#endregion Properties
			/// <summary>
			/// Block and UnreinforcedBlock are distinct IDs backed by distinct document fields, so
			/// each is answered independently of the other.
			/// </summary>
			public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
			{
				answer = null;
				if (filter.Answer.AllAnswers)
				{
					return ABStatus.NotHandled;
				}
				switch ((ABID) question.QuestionID)
				{
					case ABID.BLOCK:
						answer = Block;
						return ABStatus.OK;
					case ABID.UNREINF_BLOCK:
						answer = UnreinforcedBlock;
						return ABStatus.OK;
					case ABID.BRICK:
						answer = Brick;
						return ABStatus.OK;
					case ABID.CONC_SHEAR:
						answer = ConcreteShear;
						return ABStatus.OK;
					case ABID.OTHER:
						answer = Other;
						return ABStatus.OK;
					case ABID.DESC:
						answer = Description;
						return ABStatus.OK;
					case ABID.PLYWOOD:
						answer = Plywood;
						return ABStatus.OK;
					case ABID.REINF_CONC:
						answer = ReinforcedConcrete;
						return ABStatus.OK;
				}
				answer = null;
				return ABStatus.NotHandled;
			}
		}
		#endregion classes
	}
}
