/*
 * Extends the worksheet item answer base with two contents-only fields, age and loss. It answers
 * those itself and passes every other question to the base class over the same item document.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB
{
    public class ContentsWksItemAB : BuildingWksItemAB
    {
        /// <summary>
        /// Typed reference to the same document handed to the base, kept for the contents-specific
        /// fields.
        /// </summary>
        private IContentsWksItemDoc _contentsWksItemDoc;

        public ContentsWksItemAB(IContentsWksItemDoc contentsWksItemDoc)
            :base(contentsWksItemDoc)
        {
            _contentsWksItemDoc = contentsWksItemDoc;
        }

        /// <summary>
        /// Repeats the wildcard and null checks before its own switch; on fallback the base runs
        /// the same checks again with the same outcome.
        /// </summary>
        public override ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            if (_contentsWksItemDoc == null)
            {
                return ABStatus.NotFound;
            }

            switch ((ABID)question.QuestionID)
            {
                case ABID.AGE:
                    answer = Age;
                    return ABStatus.OK;
                case ABID.LOSS:
                    answer = Loss;
                    return ABStatus.OK;
                default:
                    return base.GetValue(filter, question, out answer);
            }
        }

        public int Age
        {
            get
            {
                return _contentsWksItemDoc.Age;
            }
        }

        public double Loss
        {
            get
            {
                return _contentsWksItemDoc.LossOrDamage;
            }
        }
    }
}
