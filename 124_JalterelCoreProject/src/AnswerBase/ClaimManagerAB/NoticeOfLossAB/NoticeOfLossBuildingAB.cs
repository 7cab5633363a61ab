/*
 * Answers building questions (basement, construction, families and stories) directly from a
 * notice-of-loss building document. NoticeOfLossContentsAB derives from it, handles one extra
 * question and passes every other question here.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.NoticeOfLossAB
{
    public class NoticeOfLossBuildingAB: IAnswerBase
    {
        /// <summary>
        /// Protected so a derived class can reach it. NoticeOfLossContentsAB stores its contents
        /// document here through the base constructor.
        /// </summary>
        protected INOLBuildingDoc _nolBuildingDoc;

        public NoticeOfLossBuildingAB(INOLBuildingDoc nolBuildingDoc)
        {
            _nolBuildingDoc = nolBuildingDoc;
        }

        /// <summary>
        /// Ignores filter.Next and answers from the question ID alone. All-answers filters and
        /// unlisted IDs return NotHandled with answer null.
        /// </summary>
        public virtual ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // set this default in case not found below
            answer = null;

            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            switch ((ABID)question.QuestionID)
            {
                case ABID.BASEMENT:
                    answer = this.Basement;
                    break;
                case ABID.CONSTRUCTION:
                    answer = this.Construction;
                    break;
                case ABID.FAMILIES:
                    answer = this.Families;
                    break;
                case ABID.STORIES:
                    answer = this.Stories;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        public bool Basement
        {
            get
            {
                return this._nolBuildingDoc.HasBasement;
            }
        }

        public string Construction
        {
            get
            {
                return this._nolBuildingDoc.Construction;
            }
        }

        public int Families
        {
            get
            {
                return this._nolBuildingDoc.Families;
            }
        }

        public int Stories
        {
            get
            {
                return this._nolBuildingDoc.Stories;
            }
        }

        /// <summary>
        /// No question ID in GetValue maps to Impacted, so it is reached only through this
        /// property.
        /// </summary>
        public bool Impacted
        {
            get
            {
                return this._nolBuildingDoc.Impacted;
            }
        }
    }
}
