/*
 * Answers basement questions from a preliminary report by resolving a filter path of one or two
 * levels. When the filter has no next pair, GetValue answers ELEVATED and FLOODPROOFED directly.
 * When it has one, that pair's question ID picks the Type or Enclosure answerer, which then
 * resolves the final question. Both nested answerers are built in the constructor around the same
 * basement document and read it on every call.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB {
	public class BasementAB : IAnswerBase {
		private IBasementDoc _basementDoc;

		public BasementAB(IPreliminaryRptDoc preliminaryRptDoc) {
			_basementDoc = preliminaryRptDoc.Basement;
			Enclosure = new BasementEnclousure(_basementDoc);
			Type = new BasementType(_basementDoc);
		}

		public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
			answer = null;

			if ( filter.Answer.AllAnswers ) {
				return ABStatus.NotHandled;
			}

			// The second pair decides the branch. The final question alone is not enough, because
			// NONE, UNFINISHED and FINISHED exist under both Type and Enclosure.
			ABSymbolTree3Doc.ABPair pair = filter.Next;

			if ( pair == null ) {
				switch ( (ABID)question.QuestionID ) {
					case ABID.ELEVATED:
						answer = Elevated;
						return ABStatus.OK;
					case ABID.FLOODPROOFED:
						answer = FloodProofed;
						return ABStatus.OK;
				}
			} else {
				switch ( (ABID)pair.Question.QuestionID ) {
					case ABID.TYPE:
						// The nested pair is passed on as the filter, though the nested GetValue
						// methods switch only on the question ID.
						return Type.GetValue(pair, question, out answer);
					case ABID.ENCLOSURE:
						return Enclosure.GetValue(pair, question, out answer);
				}
			}

			return ABStatus.NotHandled;
		}

		public BasementEnclousure Enclosure {
			get;
			private set;
		}

		public BasementType Type {
			get;
			private set;
		}

		public bool Elevated {
			get {
				return _basementDoc.Elevated;
			}
		}

		public bool FloodProofed {
			get {
				return _basementDoc.Floodproofed;
			}
		}

		public class BasementType {
			private IBasementDoc _basementDoc;
			public BasementType(IBasementDoc basementDoc) {
				_basementDoc = basementDoc;
			}

			/// <summary>
			/// Example: a path through TYPE that asks FINISHED returns true only when the stored
			/// type is Finished, while asking TYPE returns the enum value itself.
			/// </summary>
			public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
				switch ( (ABID)question.QuestionID ) {
					case ABID.TYPE:
						answer = Type;
						return ABStatus.OK;
					case ABID.NONE:
						answer = None;
						return ABStatus.OK;
					case ABID.UNFINISHED:
						answer = Unfinished;
						return ABStatus.OK;
					case ABID.FINISHED:
						answer = Finished;
						return ABStatus.OK;
				}

				// The out parameter is set to null only on this fall-through path, since each case
				// above already assigns it.
				answer = null;
				return ABStatus.NotHandled;
			}

			public BasementTypeEnum Type {
				get {
					return _basementDoc.Type;
				}
			}

			public bool None {
				get {
					return (_basementDoc.Type == BasementTypeEnum.None);
				}
			}

			public bool Unfinished {
				get {
					return (_basementDoc.Type == BasementTypeEnum.Unfinished);
				}
			}

			public bool Finished {
				get {
					return (_basementDoc.Type == BasementTypeEnum.Finished);
				}
			}
		}

		public class BasementEnclousure {
			private IBasementDoc _basementDoc;
			public BasementEnclousure(IBasementDoc basementDoc) {
				_basementDoc = basementDoc;
			}

			/// <summary>
			/// Follows the BasementType pattern over the enclosure value, with BREAK_AWAY added.
			/// Any unlisted question ID gives a null answer and NotHandled.
			/// </summary>
			public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
				switch ( (ABID)question.QuestionID ) {
					case ABID.ENCLOSURE:
						answer = Enclosure;
						return ABStatus.OK;
					case ABID.NONE:
						answer = None;
						return ABStatus.OK;
					case ABID.BREAK_AWAY:
						answer = Breakaway;
						return ABStatus.OK;
					case ABID.UNFINISHED:
						answer = Unfinished;
						return ABStatus.OK;
					case ABID.FINISHED:
						answer = Finished;
						return ABStatus.OK;
				}

				answer = null;
				return ABStatus.NotHandled;
			}

			public BasementEnclosureEnum Enclosure {
				get {
					return _basementDoc.Enclosure;
				}
			}

			public bool None {
				get {
					return (_basementDoc.Enclosure == BasementEnclosureEnum.None);
				}
			}

			public bool Breakaway {
				get {
					return (_basementDoc.Enclosure == BasementEnclosureEnum.Breakaway);
				}
			}

			public bool Unfinished {
				get {
					return (_basementDoc.Enclosure == BasementEnclosureEnum.Unfinished);
				}
			}

			public bool Finished {
				get {
					return (_basementDoc.Enclosure == BasementEnclosureEnum.Finished);
				}
			}
		}
	}
}
