/*
 * Answers contents questions by reusing the building answer base on a contents document, plus one
 * extra question, BUILDING, taken from the document's InBuilding flag. Every other question ID
 * goes to the base GetValue.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.NoticeOfLossAB
{
    public class NoticeOfLossContentsAB: NoticeOfLossBuildingAB, IAnswerBase
    {
        /// <summary>
        /// Typed as the contents document so InBuilding can be read without a cast from the base
        /// field.
        /// </summary>
        private INOLContentsDoc _nolContentsDoc;

        public NoticeOfLossContentsAB(INOLContentsDoc nolContentsDoc):
            base(nolContentsDoc)
        {
            _nolContentsDoc = nolContentsDoc;
        }

        public override ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // set this default in case not found below
            answer = null;

            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            // Only BUILDING is answered here. The base runs its own all-answers check again before
            // handling the other IDs.
            switch ((ABID)question.QuestionID)
            {
                case ABID.BUILDING:
                    answer = this.Building;
                    break;
                default:
                    return base.GetValue(filter, question, out answer);
            }

            return ABStatus.OK;
        }

        public bool Building
        {
            get
            {
                return this._nolContentsDoc.InBuilding;
            }
        }
    }
}
