using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.ProofOfLossAB
{
    /// <summary>
    /// Provides AnswerBase for POL Amounts document
    /// </summary>
    public class POLAmountsAB : IAnswerBase
    {
        private EstDataBase _estData;
        private IPOLAmountsDoc _polAmountsDoc;

        /// <summary>
        /// Constructor for POLAmountsAB.
        /// </summary>
        /// <param name="estData">EstDataBase object</param>
        /// <param name="polAmountsDoc">POL Amounts document</param>
        public POLAmountsAB(EstDataBase estData, IPOLAmountsDoc polAmountsDoc)
        {
            _polAmountsDoc = polAmountsDoc;
            _estData = estData;
        }

        /// <summary>
        /// Answer the question.
        /// </summary>
        /// <param name="question">the question to answer.</param>
        /// <param name="answer">the answer.</param>
        /// <returns>Whether the question was answered.</returns>
        public bool GetValue(ABID question, out object answer)
        {
            // Only building and contents amounts are answered; any other identifier sets the
            // answer to null and returns false.
            switch (question)
            {
                case ABID.CONTENTS:
                    answer = Contents;
                    return true;
                case ABID.BUILDING:
                    answer = Building;
                    return true;
                default:
                    answer = null;
                    return false;
            }
        }

        /// <summary>
        /// Gets the answer the the specified question with the specified filter.
        /// </summary>
        /// <param name="filter">Filters answer for specific context</param>
        /// <param name="question">Question to be answered</param>
        /// <param name="answer">Output text for the answer</param>
        /// <returns>If the value has been answered</returns>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // Unlike the other leaf answer bases, a nested filter is not rejected here, so a
            // question reached through a deeper filter chain is still answered from this document.
            if (filter.Answer.AllAnswers)
            {
                answer = null;
                return ABStatus.NotHandled;
            }

            // Unknown identifiers give NotHandled, leaving the answer null from the bool overload.
            if (GetValue((ABID)question.QuestionID, out answer))
                return ABStatus.OK;

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Building
        /// </summary>
        public double Building
        {
            get { return _polAmountsDoc.Building; }
        }

        /// <summary>
        /// Contents
        /// </summary>
        public double Contents
        {
            get { return _polAmountsDoc.Contents; }
        }
    }
}
