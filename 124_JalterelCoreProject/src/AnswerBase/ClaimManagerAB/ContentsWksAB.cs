/*
 * Answers questions about a claim's contents worksheet. The report date is answered at the top
 * level. Per-item questions, selected by a question-123 filter step carrying an index, are passed
 * to a ContentsWksItemAB. The worksheet document is captured from the estimate's claim info in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB
{
    public class ContentsWksAB : IAnswerBase
    {
        private EstDataBase _estData;
        private IContentsWksDoc _contentsWksDoc;

        public ContentsWksAB(EstDataBase estData)
        {
            _estData = estData;
            _contentsWksDoc = _estData.Estimate.ClaimInfo.ContentsWks;
        }

        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            ABPair nextFilter = filter.Next;
            // Only DATE is answered without an item step; other question IDs drop out of the
            // switch to NotHandled.
            if (nextFilter == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.DATE:
                        answer = Date;
                        return ABStatus.OK;
                }
            }
            else if (nextFilter.Question.QuestionID == 123)
            {

                // The index step must carry a boxed int; a string index, for example, gives
                // InvalidAnswerType.
                if (nextFilter.Answer.Answer is int == false)
                {
                    return ABStatus.InvalidAnswerType;
                }

                int itemIdx = nextFilter.Answer.GetInt();
                IList<IContentsWksItemDoc> contentsWksItemsDoc = _contentsWksDoc.Items.Items;
                // Out-of-range, negative and null entries give NotFound. A valid index delegates
                // with nextFilter so the item checks its own step.
                if (itemIdx < contentsWksItemsDoc.Count() && itemIdx >= 0 && contentsWksItemsDoc[itemIdx] != null)
                {
                    return new ContentsWksItemAB(contentsWksItemsDoc[itemIdx]).GetValue(nextFilter, question, out answer);
                }

                return ABStatus.NotFound;
            }

            return ABStatus.NotHandled;
        }

        public DateTime Date
        {
            get
            {
                return _contentsWksDoc.ReportDate;
            }
        }

        

        /// <summary>
        /// Creates new wrappers on every read, in document order.
        /// </summary>
        public List<ContentsWksItemAB> Items
        {
            get
            {
                List<ContentsWksItemAB> items = new List<ContentsWksItemAB>();
                foreach (var item in _contentsWksDoc.Items.Items)
                {
                    items.Add(new ContentsWksItemAB(item));
                }
                return items;
            }
        }
    }
}
