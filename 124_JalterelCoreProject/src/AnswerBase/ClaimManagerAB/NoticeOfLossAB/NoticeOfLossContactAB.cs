/*
 * Answers questions about one notice-of-loss contact: name and best time to contact directly, and
 * phone and email through child answer bases. When the contact is marked same as the client's
 * primary contact, name, phone and email come from the client instead of the contact document. The
 * phone and email children are built in the constructor, so SameAsClient is fixed for them then,
 * while Name reads the flag on each call.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.AnswerBase.ContactAB;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.NoticeOfLossAB
{
    public class NoticeOfLossContactAB : IAnswerBase
    {
        private INOLContactDoc _contact;
        private ContactMethodsAB _contactMethods;
        private ContactEmailAB _contactEmail;
        private EstDataBase _estData;
        private IClientDoc _client;

        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // set this default in case not found below
            answer = null;

            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            // With a next link, PHONE and EMAIL are matched on the question's own ID, and the rest
            // of the filter goes to that child. Any other question with a next link skips the
            // block below and returns NotHandled.
            var childFilter = filter.Next;
            if (childFilter != null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.PHONE:
                        return Phone.GetValue(childFilter, question, out answer);
                    case ABID.EMAIL:
                        return Email.GetValue(childFilter, question, out answer);
                }
            }

            // Without a next link, only NAME and BEST_TIME_TO_CONTACT are answered, so PHONE and
            // EMAIL return NotHandled here.
            if (childFilter == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.NAME:
                        answer = this.Name;
                        return ABStatus.OK;

                    case ABID.BEST_TIME_TO_CONTACT:
                        answer = this.BestTimeToContact;
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        public NoticeOfLossContactAB(EstDataBase estData, INOLContactDoc contact)
        {
            _estData = estData;
            _contact = contact;
            _client = estData.Estimate.Contacts.Client;

            // Must be set before the next line, which passes it to the ContactMethodsAB
            // constructor.
            UseDashForAreaCodeSeparator = true;

            _contactMethods = this.SameAsClient ? new ContactMethodsAB(_client.ContactMethods, _estData.GetGeneralDataProvider(), UseDashForAreaCodeSeparator) : new ContactMethodsAB(_contact.ContactMethods, _estData.GetGeneralDataProvider(), UseDashForAreaCodeSeparator);
            _contactEmail = this.SameAsClient ? new ContactEmailAB(_client.ContactMethods) : new ContactEmailAB(_contact.ContactMethods);
        }

        public ContactEmailAB Email
        {
            get
            {
                return _contactEmail;
            }
        }

        public ContactMethodsAB Phone
        {
            get
            {
                return _contactMethods;
            }
        }

        private bool UseDashForAreaCodeSeparator { get; set; }

        private bool SameAsClient
        {
            get
            {
                return _contact.SameAsClientPrimary;
            }
        }

        public string Name
        {
            get
            {
                if (this.SameAsClient)
                {
                    return this._client.Name;
                }
                else
                {
                    return this._contact.Name;
                }
            }
        }

        /// <summary>
        /// Always reads the contact's own setting, even when SameAsClient is set.
        /// </summary>
        public string BestTimeToContact
        {
            get
            {
                return ClaimDoc.BestTimeToContactList.BestTimeToContact.GetDisplayText(this._contact.BestTimeToContact);
            }
        }
    }
}
