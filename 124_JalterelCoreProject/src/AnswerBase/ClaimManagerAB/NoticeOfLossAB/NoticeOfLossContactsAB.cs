/*
 * Routes notice-of-loss contact questions to a primary or a secondary contact answer base. Each is
 * created on first use from the notice-of-loss contacts document and then cached.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.NoticeOfLossAB
{
    public class NoticeOfLossContactsAB : IAnswerBase
    {
        private INOLContactsDoc _contacts;
        private EstDataBase _estData;
        private NoticeOfLossContactAB _primary;
        private NoticeOfLossContactAB _secondary;

        /// <summary>
        /// The question's own ID, not the next link's, chooses primary or secondary, and the next
        /// link is passed on. Without a next link, or for any other ID, the result is NotHandled
        /// with answer null.
        /// </summary>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // set this default in case not found below
            answer = null;

            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            var childFilter = filter.Next;
            if (childFilter != null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.PRIMARY_CONTACT:
                        return Primary.GetValue(childFilter, question, out answer);
                    case ABID.SECONDARY_CONTACT:
                        return Secondary.GetValue(childFilter, question, out answer);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The contacts document is read once here. The contact answer bases are built only when
        /// first asked for.
        /// </summary>
        public NoticeOfLossContactsAB(EstDataBase estData)
        {
            _estData = estData;
            _contacts = estData.Estimate.ClaimInfo.NoticeOfLoss.Contacts;
        }

        /// <summary>
        /// Cached, so the contact's phone and email children are built once per instance.
        /// </summary>
        public NoticeOfLossContactAB Primary
        {
            get
            {
                return _primary ?? (_primary = new NoticeOfLossContactAB(_estData, _contacts.PrimaryContact));
            }
        }

        public NoticeOfLossContactAB Secondary
        {
            get
            {
                return _secondary ?? (_secondary = new NoticeOfLossContactAB(_estData, _contacts.SecondaryContact));
            }
        }
    }
}
