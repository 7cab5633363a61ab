/*
 * Answers the questions shared by every kind of contact document. Name, quick code, notes, groups,
 * email address and photos are read directly. Address and phone questions are handled by passing
 * the rest of the filter chain to AddressesAB and ContactMethodsAB objects, which are built on
 * first use and reused. GetValue routes through GetValBase, which subclasses also call as their
 * fallback after handling their own questions. GetNextValPhoto is the virtual hook for lookups by
 * type, and the static GetNextVal enumerates a contact's addresses, phones or photos.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class ContactBaseDocAB : IAnswerBase
    {
        #region Private Members
        /// <summary>
        /// The document every answer comes from; the child answer objects are built from its
        /// addresses, contact methods and name.
        /// </summary>
        private IContactBaseDoc _contact;
        /// <summary>
        /// These three are created on first access through the Address, Phone and Email properties
        /// and then reused for later questions on the same instance.
        /// </summary>
        private AddressesAB _addressesAB = null;
        private ContactMethodsAB _phone = null;
        private ContactEmailAB _email = null;
        /// <summary>
        /// Protected so subclasses can pass the same settings to the answer objects they build.
        /// </summary>
        protected ITranslator _translator;
        protected bool _useDashForAreaCodeSeparator;
        protected BuildProductEnum _buildProduct;
        #endregion

        #region Construction
        public ContactBaseDocAB(IContactBaseDoc contact, ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct)
        {
            _translator = translator;
            _contact = contact;
            _useDashForAreaCodeSeparator = useDashForAreaCodeSeparator;
            _buildProduct = buildProduct;
        }

        /// <summary>
        /// Reads the translator, the report area-code dash option and the build product from the
        /// data provider, so callers do not have to fetch each one themselves.
        /// </summary>
        public ContactBaseDocAB(IContactBaseDoc contact, IGeneralDataProvider state) : this(contact, state.GetTranslator(),
            state.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), state.GetBuildTypeProduct()) { }
        #endregion

        #region IAnswerBase
        public virtual ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            return GetValBase(filter, question, out answer);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// With no next pair, the question is answered from this contact's own fields. Otherwise
        /// the next pair's question picks the address, phone or photo path, and that pair is passed
        /// on. failReturnValue is returned only when a next pair exists but names none of those
        /// paths; an unknown question with no next pair always gives NotHandled.
        /// </summary>
        protected ABStatus GetValBase(ABPair filter, ABQuestion question, out object answer, ABStatus failReturnValue = ABStatus.NotHandled)
        {
            answer = null;

            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.NAME:
                        answer = Name;
                        return ABStatus.OK;
                    case ABID.QUICK_CODE:
                        answer = QuickCode;
                        return ABStatus.OK;
                    case ABID.QUICK_NOTES:
                        answer = QuickNotes;
                        return ABStatus.OK;
                    case ABID.GROUPS:
                        answer = Groups;
                        return ABStatus.OK;
                    // A missing primary photo yields NotFound with a null answer, whereas the text
                    // fields above return OK even when their value is empty or null.
                    case ABID.PRI_PHOTO:
                        IContactPhotoDoc primaryPhotoDoc = PrimaryPhoto;
                        answer = primaryPhotoDoc != null ? primaryPhotoDoc.Image : null;
                        return primaryPhotoDoc != null ? ABStatus.OK : ABStatus.NotFound;
                    case ABID.EMAIL_ADDR:
                        answer = EmailAddress;
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            else
            {
                // Each child receives the next pair as its filter, so the child reads its selector
                // from that pair rather than from this one.
                switch ((ABID)next.Question.QuestionID)
                {
                    case ABID.ADDRESS:
                        return Address.GetValue(next, question, out answer);
                    case ABID.PHONE:
                        return Phone.GetValue(next, question, out answer);
                    case ABID.PHOTO:
                        return GetNextValPhoto(next, question, out answer);
                    default:
                        break;
                }
            }

            return failReturnValue;
        }

        protected virtual ABStatus GetNextValPhoto(ABPair next, ABQuestion question, out object answer)
        {
            return GetNextValPhotoBase(next, question, out answer);
        }

        /// <summary>
        /// The next pair's answer is the photo type; it must be a string or int and is then read
        /// through GetString. returnValueIfFound lets callers report a status other than OK on
        /// success.
        /// </summary>
        protected ABStatus GetNextValPhotoBase(ABPair next, ABQuestion question, out object answer, ABStatus returnValueIfFound = ABStatus.OK)
        {
            answer = null;
            if (!(next.Answer.Answer is string) && !(next.Answer.Answer is int))
            {
                return ABStatus.InvalidAnswerType;
            }


            string type = next.Answer.GetString();

            // Only the PHOTO question is handled here; any other question on the next pair returns
            // NotHandled.
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.PHOTO:
                    IContactPhotoDoc photoDoc;
                    if (_contact.Photos.Get(type, out photoDoc))
                    {
                        answer = photoDoc.Image;
                        return returnValueIfFound;
                    }
                    return ABStatus.NotFound;
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Enumeration works only at the end of a filter chain, so any next pair returns
        /// NotHandled. Address and phone questions are forwarded with the contact's collections. A
        /// photo question returns the name of the photo at the ABEnum's item number, or NotFound
        /// when that slot holds null.
        /// </summary>
        public static ABStatus GetNextVal(IContactBaseDoc contact, ABPair filter, ABQuestion question, ABEnum abEnum, out object answer)
        {
            answer = null;
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }

            switch ((ABID)question.QuestionID)
            {
                case ABID.ADDRESS:
                    return AddressesAB.GetNextVal(contact.Addresses, abEnum, out answer);
                case ABID.PHONE:
                    return ContactMethodsAB.GetNextVal(contact.ContactMethods, abEnum, out answer);
                case ABID.PHOTO:
                    IContactPhotoDoc doc = contact.Photos.Items[abEnum.ItemNum];
                    if (doc != null)
                    {
                        answer = doc.Name;
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                default:
                    break;
            }

            return ABStatus.NotHandled;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Built once with the contact's addresses, contact methods and name, then reused by
        /// GetValBase and by the name-and-address properties.
        /// </summary>
        public AddressesAB Address
        {
            get
            {
                if (_addressesAB == null)
                {
                    _addressesAB = new AddressesAB(_contact.Addresses, _contact.ContactMethods, _contact.Name, _translator, _useDashForAreaCodeSeparator, _buildProduct);
                }

                return _addressesAB;
            }
        }

        public ContactMethodsAB Phone
        {
            get
            {
                if (_phone == null)
                {
                    _phone = new ContactMethodsAB(_contact.ContactMethods, _translator, _useDashForAreaCodeSeparator, _buildProduct);
                }

                return _phone;
            }
        }

        /// <summary>
        /// Each name-and-address property gives two lines: the truncated name followed by a comma,
        /// then the chosen formatted address.
        /// </summary>
        public string NameAndPrimaryAddress
        {
            get
            {
                return Name + ",\n" + Address.Primary.FormattedAddress;
            }
        }

        public string NameAndPropertyAddress
        {
            get
            {
                return Name + ",\n" + Address.Property.FormattedAddress;
            }
        }

        public string NameAndHomeAddress
        {
            get
            {
                return Name + ",\n" + Address.Home.FormattedAddress;
            }
        }

        public string NameAndBusinessAddress
        {
            get
            {
                return Name + ",\n" + Address.Business.FormattedAddress;
            }
        }

        public string NameAndBillingAddress
        {
            get
            {
                return Name + ",\n" + Address.Billing.FormattedAddress;
            }
        }

        /// <summary>
        /// Capped at 85 characters through ContactAB.NameMaxLength, so the NAME answer and every
        /// name-and-address property share that limit.
        /// </summary>
        public string Name
        {
            get
            {
                return ContactAB.NameMaxLength(_contact.Name);
            }
        }

        public string QuickCode
        {
            get
            {
                return _contact.QuickCode;
            }
        }

        public string QuickNotes
        {
            get
            {
                return _contact.Notes.Notes;
            }
        }

        public string Groups
        {
            get
            {
                return _contact.Groups.GetDelimitedString();
            }
        }

        /// <summary>
        /// Returns the photo that GetFirst yields, or null when it reports none; GetValBase turns
        /// that null into NotFound.
        /// </summary>
        public IContactPhotoDoc PrimaryPhoto
        {
            get
            {
                IContactPhotoDoc doc;
                if (_contact.Photos.GetFirst(out doc))
                {
                    return doc;
                }

                return null;
            }
        }

        /// <summary>
        /// Uses the same lookup as PrimaryPhoto but returns an empty string instead of null when
        /// there is no photo.
        /// </summary>
        public string PrimaryPhotoDescription
        {
            get
            {
                IContactPhotoDoc doc;
                if (_contact.Photos.GetFirst(out doc))
                {
                    return doc.Name;
                }

                return "";
            }
        }

        /// <summary>
        /// Reads the primary email address directly, without going through the Email answer object.
        /// </summary>
        public string EmailAddress
        {
            get
            {
                return _contact.ContactMethods.Email.Address;
            }
        }

        /// <summary>
        /// Built on first access and reused; it answers questions that choose between the primary
        /// and alternate email.
        /// </summary>
        public ContactEmailAB Email
        {
            get { return _email ?? (_email = new ContactEmailAB(_contact.ContactMethods)); }
        }

        public IContactPhotosDoc Photos
        {
            get { return _contact.Photos; }
        }
        #endregion
    }
}
