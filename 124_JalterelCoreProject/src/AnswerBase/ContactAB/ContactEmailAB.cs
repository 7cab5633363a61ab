/*
 * Chooses between a contact's primary and alternate email based on the filter's answer text, then
 * passes the question to a small EmailAB wrapper around the chosen email document. Both wrappers
 * are created on first access and reused. An empty or null address counts as missing, so a
 * question about it returns NotFound rather than an empty answer.
 */
using System;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class ContactEmailAB : IAnswerBase
    {
        /// <summary>
        /// Accepted spellings for the alternate email; they are compared after the selector is
        /// upper-cased.
        /// </summary>
        internal const string ALTERNATE = "ALTERNATE";
        internal const string ALT = "ALT";

        #region Private Members
        private IContactMethodsDoc _cMethods;
        private EmailAB _primaryEmail = null;
        private EmailAB _alternateEmail = null;
        #endregion

        #region Construction
        public ContactEmailAB(IContactMethodsDoc cMethods)
        {
            _cMethods = cMethods;
        }
        #endregion

        #region IAnswerBase
        /// <summary>
        /// The selector must be a string and is upper-cased before matching. So "primary" picks the
        /// primary email, while "alt", "Alternate" and "@" all pick the alternate. Unknown
        /// selectors, and a chosen email whose address is null or empty, return NotFound. EmailAB
        /// receives this same filter, not its next pair.
        /// </summary>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;
            if (!(filter.Answer.Answer is string))
            {
                return ABStatus.InvalidAnswerType;
            }

            string which = filter.Answer.GetString();

            EmailAB IEMails;
            bool foundIEEmail;
            switch (which.ToUpper())
            {
                case "PRIMARY":
                    IEMails = Primary;
                    foundIEEmail = !String.IsNullOrEmpty(Primary.Address);
                    break;
                case "@":
                case ALTERNATE:
                case ALT:
                    IEMails = Alternate;
                    foundIEEmail = !String.IsNullOrEmpty(Alternate.Address);
                    break;
                default:
                    IEMails = null;
                    foundIEEmail = false;
                    break;
            }

            if (foundIEEmail )
            {
                return IEMails.GetValue(filter, question, out answer);
            }

            return ABStatus.NotFound;
        }
        #endregion

        #region Properties
        public EmailAB Primary
        {
            get { return _primaryEmail ?? (_primaryEmail = new EmailAB(_cMethods.Email)); }
        }

        public EmailAB Alternate
        {
            get { return _alternateEmail ?? (_alternateEmail = new EmailAB(_cMethods.AltEmail)); }
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// Renders as the primary address only.
        /// </summary>
        public override string ToString()
        {
            return Primary.ToString();
        }
        #endregion

        #region Email Class
        /// <summary>
        /// Wraps one email document and answers only the ADDRESS question at the end of a filter
        /// chain; a wildcard selector gives WildcardNotSupported and a next pair gives NotHandled.
        /// </summary>
        public class EmailAB
        {
            #region Private Members
            private IEmailDoc _email;
            #endregion

            #region Construction
            public EmailAB(IEmailDoc phone)
            {
                _email = phone;
            }
            #endregion

            #region IAnswerBase
            public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
            {
                answer = null;
                if (filter.Answer.AllAnswers)
                {
                    return ABStatus.WildcardNotSupported;
                }

                if (filter.Next != null)
                {
                    return ABStatus.NotHandled;
                }

                switch ((ABID)question.QuestionID)
                {
                    case ABID.ADDRESS:
                        answer = Address;
                        return ABStatus.OK;
                    default:
                        break;
                }

                return ABStatus.NotHandled;
            }
            #endregion

            #region Properties
            public string Address
            {
                get
                {
                    return _email.Address;
                }
            }
            #endregion

            #region Object Overrides
            public override string ToString()
            {
                return Address;
            }
            #endregion
        }
        #endregion
    }
}
