/*
 * Extends the shared contact answers with fields found only on a full contact document:
 * salutation, position, sources, status, primary photo description, the XactNet address and the
 * linked company. GetValue tries these first. It then treats relationship and important-date
 * selectors as lookups by type through the overridden GetNextValPhoto, and passes company chains
 * to a CompanyAB built on first use. Everything else falls back to the base GetValue. The static
 * GetNextVal likewise enumerates relationship and date types before deferring to the company or
 * base enumeration.
 */
using Jalterel.Core.Pricelist;
using System;
using System.Linq;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class ContactDocAB : ContactBaseDocAB, IAnswerBase
    {
        #region Private Members
        /// <summary>
        /// The same object as the base class's contact, kept under its fuller type so the
        /// contact-only fields can be read.
        /// </summary>
        private IContactDoc _contactDoc;
        private CompanyAB _company = null;
        #endregion

        #region Construction
        public ContactDocAB(IContactDoc contact, ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct) : base(contact, translator, useDashForAreaCodeSeparator, buildProduct)
        {
            _contactDoc = contact;
        }

        public ContactDocAB(IContactDoc contact, IGeneralDataProvider state) : this(contact, state.GetTranslator(),
            state.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), state.GetBuildTypeProduct()) { }
        #endregion

        #region IAnswerBase
        /// <summary>
        /// With no next pair, answers come from this document's own fields; COMPANY without a next
        /// pair returns only the company's quick code, not a full company answer.
        /// </summary>
        public override ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;

            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.SALUTATION:
                        answer = Salutation;
                        return ABStatus.OK;
                    case ABID.POSITION:
                        answer = Position;
                        return ABStatus.OK;
                    case ABID.SOURCES:
                        answer = Sources;
                        return ABStatus.OK;
                    case ABID.STATUS:
                        answer = Status;
                        return ABStatus.OK;
                    case ABID.PRI_PHOTO_DESC:
                        answer = PrimaryPhotoDescription;
                        return ABStatus.OK;
                    case ABID.XACTNET_ADDR:
                        answer = XactNetAddress;
                        return ABStatus.OK;
                    case ABID.COMPANY:
                        answer = Company.QuickCode;
                        return ABStatus.OK;
                    default:
                        break;
                }
            }

            if (next != null)
            {
                switch ((ABID)next.Question.QuestionID)
                {
                    // Relationship and date selectors share the photo hook; the override below
                    // matches them by type before falling back to the photo lookup.
                    case ABID.RELATIONSHIP:
                    case ABID.IMP_DATE:
                    case ABID.PHOTO:
                        return GetNextValPhoto(next, question, out answer);
                    case ABID.COMPANY:
                        return Company.GetValue(next, question, out answer);

                    default: break;
                }
            }

            // Anything not handled above, including unmatched questions with no next pair, goes to
            // the base, which covers name, notes, email, addresses, phones and photos.
            return base.GetValue(filter, question, out answer);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// The next pair's answer, a string or int, is the type to match. The first relationship or
        /// date whose Type equals it under ordinary string equality supplies the name or date; if
        /// none matches, the result is NotFound. Any other question, including PHOTO, goes to the
        /// base lookup.
        /// </summary>
        protected override ABStatus GetNextValPhoto(ABPair next, ABQuestion question, out object answer)
        {
            answer = null;
            if (!(next.Answer.Answer is string) && !(next.Answer.Answer is int))
            {
                return ABStatus.InvalidAnswerType;
            }


            string type = next.Answer.GetString();

            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.RELATIONSHIP:
                    IContactRelationshipDoc rel = _contactDoc.Relationships.Items.FirstOrDefault(x => x.Type == type);
                    if (rel != null)
                    {
                        answer = rel.Name;
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                case ABID.IMP_DATE:
                    IContactDateDoc date = _contactDoc.Dates.Items.FirstOrDefault(x => x.Type == type);
                    if (date != null)
                    {
                        answer = date.Date;
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                default:
                    return base.GetNextValPhoto(next, question, out answer);
            }
        }
        #endregion

        #region Public Static Methods
        /// <summary>
        /// A COMPANY next pair passes enumeration to CompanyAB with the contact's company.
        /// Otherwise relationship and date questions return the type at the ABEnum's item number,
        /// which GetValue accepts back as a selector. ElementAtOrDefault gives null for an index
        /// out of range, which becomes NotFound.
        /// </summary>
        public static ABStatus GetNextVal(IContactDoc contact, ABPair filter, ABQuestion question, ABEnum abEnum, out object answer)
        {
            answer = null;

            ABPair next = filter.Next;
            if (next != null)
            {
                switch ((ABID)next.Question.QuestionID)
                {
                    case ABID.COMPANY:
                        return CompanyAB.GetNextVal(contact.Company, next, question, abEnum, out answer);
                    default:
                        break;
                }
            }

            switch ((ABID)question.QuestionID)
            {
                case ABID.RELATIONSHIP:
                    IContactRelationshipDoc rel = contact.Relationships.Items.ElementAtOrDefault(abEnum.ItemNum);
                    if (rel != null)
                    {
                        answer = rel.Type;
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                case ABID.IMP_DATE:
                    IContactDateDoc date = contact.Dates.Items.ElementAtOrDefault(abEnum.ItemNum);
                    if (date != null)
                    {
                        answer = date.Type;
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                default:
                    break;
            }

            // The base call receives the original filter, so if a next pair other than COMPANY
            // exists, it returns NotHandled.
            return ContactBaseDocAB.GetNextVal(contact, filter, question, abEnum, out answer);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Built once from the contact's company document and reused for all COMPANY questions on
        /// this instance.
        /// </summary>
        public CompanyAB Company
        {
            get
            {
                if (_company == null)
                {
                    _company = new CompanyAB(_contactDoc.Company, _translator, _useDashForAreaCodeSeparator, _buildProduct);
                }

                return _company;
            }
        }

        /// <summary>
        /// The salutation is the document's Dear field.
        /// </summary>
        public string Salutation
        {
            get
            {
                return _contactDoc.Dear;
            }
        }

        public string Position
        {
            get
            {
                return _contactDoc.Position;
            }
        }

        public string Sources
        {
            get
            {
                return _contactDoc.Sources.GetDelimitedString();
            }
        }

        public string Status
        {
            get
            {
                return _contactDoc.Status;
            }
        }

        public string XactNetAddress
        {
            get
            {
                return _contactDoc.XactNetAddress;
            }
        }
        #endregion
    }
}
