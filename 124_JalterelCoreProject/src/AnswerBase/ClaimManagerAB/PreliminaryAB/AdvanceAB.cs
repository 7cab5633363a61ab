/*
 * Exposes a preliminary report's advance payment to the answer lookup: GetValue maps the CONTENTS,
 * BUILDING and REQUESTED question IDs to properties that read the advance document taken from the
 * report in the constructor.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB {
	public class AdvanceAB : IAnswerBase {
		private IAdvanceDoc _advanceDoc;

		public AdvanceAB(IPreliminaryRptDoc preliminaryRptDoc) {
			_advanceDoc = preliminaryRptDoc.AdvancePayment;
		}

		public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
			answer = null;

			// An all-answers filter gets NotHandled with a null answer, and so does any other
			// question ID.
			if ( filter.Answer.AllAnswers ) {
				return ABStatus.NotHandled;
			}

			switch ( (ABID)question.QuestionID ) {
				case ABID.CONTENTS:
					answer = Contents;
					return ABStatus.OK;
				case ABID.BUILDING:
					answer = Building;
					return ABStatus.OK;
				case ABID.REQUESTED:
					answer = Requested;
					return ABStatus.OK;
			}

			return ABStatus.NotHandled;
		}

		public bool Requested {
			get {
				return _advanceDoc.Requested;
			}
		}

		public double Contents {
			get {
				return _advanceDoc.Contents;
			}
		}

		public double Building {
			get {
				return _advanceDoc.Building;
			}
		}
	}
}
