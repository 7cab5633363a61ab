/*
 * Answers report questions about contacts, companies and their addresses and phones by mapping
 * each question ID onto a field of the document passed in, returning an ABStatus and handing the
 * value back through an out parameter. The filter is a chain of ABPair links. When filter.Next is
 * null, the question is answered from the document itself; otherwise the next link's question ID
 * picks a sub-object (the company, an address, a phone, a relationship, a date or a photo), and
 * that link becomes the filter for the method below, whose answer supplies the lookup key where
 * one is needed. Estimator, property contact, reference and contractor documents answer a few
 * questions of their own and pass the rest to the contact or company method. The static GetNext
 * methods walk a collection one call at a time, with ABEnum carrying the position and last key
 * between calls. The only instance state is the injected state object and a cached phone-dash
 * setting, read the first time a phone is formatted.
 */
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Text;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Rpt.ContactAB
{
    /// <summary>
    /// Instance methods need the state object for translation and phone formatting, while the
    /// enumeration methods below are static and touch no instance state.
    /// </summary>
    public class ContactAB
    {
        /// <summary>
        /// Longest NAME answer returned. A 100-character name comes back as its first 85
        /// characters, and shorter names are returned unchanged. The company NAME case also uses
        /// this limit.
        /// </summary>
        private const int CONTACT_NAME_LENGTH = 85;
        private const int COMPANY_NAME_LENGTH = 85;

        /// <summary>
        /// Supplies the availability check for the dash setting and the Translator used for address
        /// and phone type display text. It is assigned only in the constructor.
        /// </summary>
        private IXm8State _xm8State;
        /// <summary>
        /// A null value means the setting has not been read yet. After the first read it holds the
        /// result for the rest of this instance's life.
        /// </summary>
        private bool? _useDashForAreaCodeSeparator;

        /// <summary>
        /// Formatting switch passed to every phone-number formatting call in this class.
        /// </summary>
        private bool UseDashForAreaCodeSeparator
        {
            get
            {
                // The availability query runs at most once per instance, so a change to the
                // setting after the first phone is formatted is not seen by this instance.
                if (_useDashForAreaCodeSeparator == null)
                    _useDashForAreaCodeSeparator = _xm8State.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports);
                return (bool)_useDashForAreaCodeSeparator;
            }
        }

        /// <summary>
        /// Stores the state only. Nothing is queried until a type or phone question needs it.
        /// </summary>
        public ContactAB([NotNull] IXm8State xm8State)
        {
            _xm8State = xm8State;
        }

        /// <summary>
        /// Resolves one question against a contact. A direct question is matched to a contact
        /// field, and a chained filter is passed to the company, address, phone or keyed-collection
        /// lookups. Question IDs that no case matches, directly or through the chain, return
        /// NotHandled with a null answer.
        /// </summary>
        public ABStatus GetValueFromContact(ContactDoc contact, ABPair filter, ABQuestion question, out Object answer)
        {
            // Every path leaves answer null unless a case sets it, so callers see null alongside
            // any non-OK status.
            answer = null;

            // Only the immediate next link is inspected here. Links further down are handled by
            // the method the chain is passed to.
            ABPair next = filter.Next;

            if (next == null)
            {
                switch ((ABID) question.QuestionID)
                {
                    case ABID.NAME:
                        {
                            // Substring is reached only when the name exceeds the limit, so a name
                            // of exactly 85 characters is returned as is.
                            answer = contact.Name.Length > CONTACT_NAME_LENGTH ? contact.Name.Substring(0, CONTACT_NAME_LENGTH) : contact.Name;
                            return ABStatus.OK;
                        }
                    case ABID.QUICK_CODE:
                        answer = contact.QuickCode;
                        return ABStatus.OK;
                    case ABID.CONTACT_DEAR:
                        answer = contact.Dear;
                        return ABStatus.OK;
                    case ABID.POSITION:
                        answer = contact.Position;
                        return ABStatus.OK;
                    case ABID.SOURCE:
                        // Sources and Groups are collections, flattened to one string with
                        // GetDelimitedString.
                        answer = contact.Sources.GetDelimitedString();
                        return ABStatus.OK;
                    case ABID.GROUP:
                        answer = contact.Groups.GetDelimitedString();
                        return ABStatus.OK;
                    case ABID.STATUS:
                        answer = contact.Status;
                        return ABStatus.OK;
                    case ABID.NOTES:
                        answer = contact.Notes.Notes;
                        return ABStatus.OK;
                    case ABID.PHOTO:
                        {
                            ContactPhotoDoc photo = null;
                            // With no photo this reports NotFound, whereas the photo-name
                            // case below returns "" as a found answer.
                            if (contact.Photos.GetFirst(out photo))
                            {
                                answer = photo.Image;
                                return ABStatus.OK;
                            }
                            return ABStatus.NotFound;
                        }
                    case ABID.CONTACT_PHOTO_NAME:
                        {
                            // Unlike PHOTO above, a missing photo still yields OK, with an empty
                            // string as the name.
                            ContactPhotoDoc photo = null;
                            if (contact.Photos.GetFirst(out photo))
                                answer = photo.Name;
                            else
                                answer = "";
                            return ABStatus.OK;
                        }
                    case ABID.CONTACT_ACTIVITY_ID:
                        answer = contact.XactNetAddress;
                        return ABStatus.OK;
                    case ABID.EMAIL:
                        // Reads the address of the contact-methods Email entry directly, with no
                        // found/not-found check.
                        answer = contact.ContactMethods.Email.Address;
                        return ABStatus.OK;
                    case ABID.COMPANY_QUICKCODE:
                        answer = contact.Company.QuickCode;
                        return ABStatus.OK;
                }
            }
            else
            {
                // When a chain continues, the link's question picks the target, and next (not
                // filter) is handed down so the callee reads its own key from next.Answer.
                switch ((ABID) next.Question.QuestionID)
                {
                    case ABID.COMPANY_QUICKCODE:
                        // The rest of the chain and the original question are resolved against the
                        // contact's company, so chained company questions use the company rules,
                        // including its NotFound fallback.
                        return GetValueFromCompany(contact.Company, next, question, out answer);
                    case ABID.ADDRESS:
                        // The contact's name is passed so that the formatted-address answer can be
                        // prefixed with it.
                        return GetValueFromAddresses(contact.Addresses, contact.Name, contact.ContactMethods, next, question, out answer);
                    case ABID.PHONE:
                        return GetValueFromContactMethods(contact.ContactMethods, next, question, out answer);
                    case ABID.RELATIONSHIP:
                    case ABID.CONTACT_DATE_TYPE:
                    case ABID.CONTACT_EMPTY_ORDERED_PHOTOS:
                        // Keys for these three collections may be given as a string or an int. Any
                        // other answer type is rejected before the lookup.
                        if ((!(next.Answer.Answer is String) && !(next.Answer.Answer is int)))
                            return ABStatus.InvalidAnswerType;

                        // Both key types are read through GetString, so the lookups below always
                        // receive a string.
                        String id = next.Answer.GetString();

                        // Re-dispatches on the same question ID so that the type check and key
                        // read above are shared by all three collections.
                        switch ((ABID) next.Question.QuestionID)
                        {
                            case ABID.RELATIONSHIP:
                                ContactRelationshipDoc contactRelationship = null;
                                if (contact.Relationships.Get(id, out contactRelationship))
                                {
                                    answer = contactRelationship.Name;
                                    return ABStatus.OK;
                                }
                                else
                                    return ABStatus.NotFound;
                            case ABID.CONTACT_DATE_TYPE:
                                ContactDateDoc contactDate = null;
                                if (contact.Dates.Get(id, out contactDate))
                                {
                                    answer = contactDate.Date;
                                    return ABStatus.OK;
                                }
                                else
                                    return ABStatus.NotFound;
                            case ABID.CONTACT_EMPTY_ORDERED_PHOTOS:
                                ContactPhotoDoc contactPhoto = null;
                                if (contact.Photos.Get(id, out contactPhoto))
                                {
                                    answer = contactPhoto.Image;
                                    return ABStatus.OK;
                                }
                                else
                                    return ABStatus.NotFound;
                        }
                        // This is reached only if the inner switch misses, which the outer cases
                        // prevent. It falls through to NotHandled.
                        break;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Company counterpart of GetValueFromContact, also used for references and contractors.
        /// Unknown direct questions return NotHandled, but unknown chained questions fall to the
        /// NotFound at the end.
        /// </summary>
        public ABStatus GetValueFromCompany(CompanyDoc company, ABPair filter, ABQuestion question, out Object answer)
        {
            answer = null;

            ABPair next = filter.Next;

            if (next == null)
            {
                switch ((ABID) question.QuestionID)
                {
                    case ABID.NAME:
                        {
                            // Company names are cut with the contact limit, so 85 characters at
                            // most.
                            answer = company.Name.Length > CONTACT_NAME_LENGTH ? company.Name.Substring(0, CONTACT_NAME_LENGTH) : company.Name;
                            return ABStatus.OK;
                        }
                    case ABID.QUICK_CODE:
                        answer = company.QuickCode;
                        return ABStatus.OK;
                    case ABID.GROUP:
                        answer = company.Groups.GetDelimitedString();
                        return ABStatus.OK;
                    case ABID.STATUS:
                        answer = company.Status;
                        return ABStatus.OK;
                    // For a company, PHOTO yields the first photo's name, or an empty string, with
                    // OK, whereas the contact version yields the image or NotFound.
                    case ABID.PHOTO:
                        {
                            ContactPhotoDoc photo = null;
                            if (company.Photos.GetFirst(out photo))
                                answer = photo.Name;
                            else
                                answer = "";
                            return ABStatus.OK;
                        }
                    case ABID.CONTACT_ACTIVITY_ID:
                        answer = company.XactNetAddress;
                        return ABStatus.OK;
                    case ABID.NOTES:
                        answer = company.Notes.Notes;
                        return ABStatus.OK;
                    case ABID.PRIMARY_CONTACT:
                        // PRIMARY_CONTACT and POSITION come from fields stored on the company, not
                        // from a separate contact document.
                        answer = company.PrimaryContact;
                        return ABStatus.OK;
                    case ABID.POSITION:
                        answer = company.PrimaryContactPosition;
                        return ABStatus.OK;
                    case ABID.EMAIL:
                        answer = company.ContactMethods.Email.Address;
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            else
            {
                // There is no COMPANY_QUICKCODE link here, so a company chain can only go on to
                // addresses, phones or keyed photos.
                switch ((ABID) next.Question.QuestionID)
                {
                    case ABID.ADDRESS:
                        return GetValueFromAddresses(company.Addresses, company.Name, company.ContactMethods, next, question, out answer);
                    case ABID.PHONE:
                        return GetValueFromContactMethods(company.ContactMethods, next, question, out answer);
                    case ABID.CONTACT_EMPTY_ORDERED_PHOTOS:
                        // Same key rule as for contacts: a string or an int, read through
                        // GetString.
                        if ((!(next.Answer.Answer is String) && !(next.Answer.Answer is int)))
                            return ABStatus.InvalidAnswerType;

                        String id = next.Answer.GetString();
                        ContactPhotoDoc photo = null;
                        if(company.Photos.Get(id, out photo))
                        {
                            answer = photo.Image;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                }
            }

            // Unmatched next-link questions for a company report NotFound, whereas
            // unmatched direct questions report NotHandled.
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Answers the two estimator-specific questions when the filter is unchained. Every other
        /// question, and every chained filter, goes to GetValueFromContact with the same arguments.
        /// </summary>
        public ABStatus GetValueFromEstimator(EstimatorDoc estimator, ABPair filter, ABQuestion question, out Object answer)
        {
            // Chained filters skip both special cases, even for ADJUSTER_NUMBER, and go to the
            // contact method.
            ABPair next = filter.Next;

            if (next == null)
            {
                switch ((ABID) question.QuestionID)
                {
                    case ABID.ADJUSTER_NUMBER:
                        {
                            // A fresh ClaimRepDoc is filled from the estimator through
                            // CloneReferenceFrom, and only then is the adjuster field read from
                            // it.
                            var claimRepDoc = new ClaimRepDoc();
                            claimRepDoc.CloneReferenceFrom(estimator);
                            answer = claimRepDoc.AdjusterNumber;
                            return ABStatus.OK;
                        }
                    case ABID.ESTIMATOR_FIRM_CODE:
                        {
                            var claimRepDoc = new ClaimRepDoc();
                            claimRepDoc.CloneReferenceFrom(estimator);
                            answer = claimRepDoc.AdjusterFCN;
                            return ABStatus.OK;
                        }
                }
            }

            // An unmatched direct question also lands here, and answer is assigned by the contact
            // method.
            return GetValueFromContact(estimator, filter, question, out answer);
        }

        /// <summary>
        /// References are answered entirely by the company rules.
        /// </summary>
        public ABStatus GetValueFromReference(ReferenceDoc reference, ABPair filter, ABQuestion question, out Object answer)
        {
            return GetValueFromCompany(reference, filter, question, out answer);
        }

        /// <summary>
        /// Contractors are answered entirely by the company rules.
        /// </summary>
        public ABStatus GetValueFromContractor(ContractorDoc contractor, ABPair filter, ABQuestion question, out Object answer)
        {
            return GetValueFromCompany(contractor, filter, question, out answer);
        }

        /// <summary>
        /// Handles two property-contact questions on an unchained filter and passes everything else
        /// to GetValueFromContact.
        /// </summary>
        public ABStatus GetValueFromPropertyContact(PropertyContactDoc propertyContact, ABPair filter, ABQuestion question, out Object answer)
        {
            ABPair next = filter.Next;

            if (next == null)
            {
                switch ((ABID) question.QuestionID)
                {
                    case ABID.PROPERTY_CONTACT_BUILDING_NUMBER:
                        {
                            // The value is read from a new PropertyContactDoc filled through
                            // CloneReferenceFrom, not from the argument directly.
                            var resultPropertyContract = new PropertyContactDoc();
                            resultPropertyContract.CloneReferenceFrom(propertyContact);
                            answer = resultPropertyContract.BuildingNumber;
                            return ABStatus.OK;
                        }
                    case ABID.PROPERTY_CONTACT_CONTACT:
                        {
                            var resultPropertyContract = new PropertyContactDoc();
                            resultPropertyContract.CloneReferenceFrom(propertyContact);
                            answer = resultPropertyContract.Contact;
                            return ABStatus.OK;
                        }
                }
            }

            return GetValueFromContact(propertyContact, filter, question, out answer);
        }

        /// <summary>
        /// Here filter is the ADDRESS link, and its answer names the address: the word PRIMARY
        /// picks the primary address, and any other text is looked up as an address type. A found
        /// address that is empty is treated like a missing one. Two combined questions are built
        /// here, and every other question on a usable address goes to GetValueFromAddr.
        /// </summary>
        public ABStatus GetValueFromAddresses(AddressesDoc addresses, string name, ContactMethodsDoc cMethods, ABPair filter, ABQuestion question, out Object answer)
        {
            answer = null;

            // Only a string key is accepted here, unlike the keyed collections, which also take an
            // int.
            if (!(filter.Answer.Answer is String))
                return ABStatus.InvalidAnswerType;

            AddressDoc address = null;
            var type = filter.Answer.GetString();
            var found = false;

            // Case-insensitive, so "primary" or "Primary" also selects the primary address.
            if (String.Compare(type, "PRIMARY", true) == 0)
            {
                if (addresses.GetPrimary(out address))
                    found = true;
            }
            else if (addresses.Get(type, out address))
                found = true;

            // Short-circuit order matters: address is read only when a lookup succeeded.
            if (found && !address.IsAddressEmpty())
            {
                if (question.QuestionID == (int) ABID.FORMATTED_ADDR)
                {
                    // Parts are joined with "; ". With name "Ann Lee", the answer is "Ann Lee; "
                    // followed by the address text. An empty name adds no prefix.
                    answer = address.StreetCityStatePostal("; ");
                    if (name.Length > 0)
                        answer = name + "; " + answer;

                    return ABStatus.OK;
                }

                if (question.QuestionID == (int) ABID.CONTACT_ADDR_TYPE_SMALL)
                {
                    // Builds streets joined by ", ", then " * ", then city/state/postal. The
                    // primary phone and the phone of type "Fax" are appended when present, each
                    // after " * ", the fax with a "Fax " label.
                    answer = address.AllStreets(", ") + " * " + address.CityStatePostal;

                    PhoneDoc phone = null;
                    if (cMethods.GetPrimaryPhone(out phone))
                        answer += " * " + phone.GetFullPhoneNumber(UseDashForAreaCodeSeparator);

                    if (cMethods.GetPhone("Fax", out phone))
                        answer += " * Fax " + phone.GetFullPhoneNumber(UseDashForAreaCodeSeparator);
                    return ABStatus.OK;
                }

                // Any other question on a usable address is answered from the single address, with
                // the same filter, so its AllAnswers and Next checks apply.
                return GetValueFromAddr(address, filter, question, out answer);
            }

            if (question.QuestionID == (int) ABID.FORMATTED_ADDR)
            {
                // With no usable address, the one-line form is just the name, which may be empty.
                // It still reports OK.
                answer = name;
                return ABStatus.OK;
            }

            // With no usable address, only the phones are listed. If there is no primary phone but
            // there is a fax, the text starts with " * Fax ".
            if (question.QuestionID == (int) ABID.CONTACT_ADDR_TYPE_SMALL)
            {
                answer = "";

                PhoneDoc phone = null;
                if (cMethods.GetPrimaryPhone(out phone))
                    answer += phone.GetFullPhoneNumber(UseDashForAreaCodeSeparator);

                if (cMethods.GetPhone("Fax", out phone))
                    answer += " * Fax " + phone.GetFullPhoneNumber(UseDashForAreaCodeSeparator);
                return ABStatus.OK;
            }

            // Every other question on a missing or empty address reports NotFound rather than
            // NotHandled.
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Answers questions about one address. A wildcard filter is refused, and a filter that
        /// chains further is not handled, so the address must be the last link.
        /// </summary>
        public ABStatus GetValueFromAddr(AddressDoc address, ABPair filter, ABQuestion question, out Object answer)
        {
            answer = null;

            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            ABPair next = filter.Next;

            if (next != null)
                return ABStatus.NotHandled;

            switch ((ABID) question.QuestionID)
            {
                case ABID.TYPE:
                    // The stored type is converted to display text by the translator, so this
                    // answer can differ from the raw type used as a lookup key.
                    answer = _xm8State.Translator.AddressTypeDescToDisplay(address.Type);
                    return ABStatus.OK;
                case ABID.CONTACT_ADDR_LINE_ONE:
                    // Street lines are joined with newlines, so a multi-line street comes back as
                    // several lines.
                    answer = address.AllStreets("\n");
                    return ABStatus.OK;
                case ABID.CITY:
                    answer = address.City;
                    return ABStatus.OK;
                case ABID.STATE:
                    answer = address.State;
                    return ABStatus.OK;
                case ABID.ZIP:
                    answer = address.Postal;
                    return ABStatus.OK;
                case ABID.STATE_ZIP:
                    answer = address.StatePostal;
                    return ABStatus.OK;
                case ABID.CITY_STATE_ZIP:
                    answer = address.CityStatePostal;
                    return ABStatus.OK;
                case ABID.CONTACT_ADDR_ALL2_ONELINE:
                    answer = address.StreetCityStatePostal(", ");
                    return ABStatus.OK;
                case ABID.COUNTRY:
                    // COUNTRY returns the enum as an int, while COUNTRY_NAME returns its name from
                    // Country.GetName.
                    answer = (int) address.Country;
                    return ABStatus.OK;
                case ABID.IS_PRIMARY:
                    answer = address.Primary;
                    return ABStatus.OK;
                case ABID.COUNTRY_NAME:
                    answer = Core.Data.Country.GetName(address.Country);
                    return ABStatus.OK;
                case ABID.CONTACT_ADDR_ALL2_ONELINE_NOCOUNTRY:
                case ABID.FORMATTED_ADDR_W_CNTRY:
                    // Both IDs share one call. The flag is true only for FORMATTED_ADDR_W_CNTRY,
                    // so only that ID asks for the country to be included.
                    answer = address.FullyFormatted(question.QuestionID == (int) ABID.FORMATTED_ADDR_W_CNTRY);
                    return ABStatus.OK;
                case ABID.CONTACT_ADDR_VALID_FOR_XV:
                    answer = address.IsValidForXV();
                    return ABStatus.OK;
                case ABID.LATITUDE:
                    answer = address.Latitude;
                    return ABStatus.OK;
                case ABID.LONGITUDE:
                    answer = address.Longitude;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Here filter is the PHONE link, and its answer picks the phone: PRIMARY (any case) for
        /// the primary phone, "@" for the phone returned by the integer overload with 2, or
        /// otherwise a phone type name. A phone whose unformatted number is blank after trimming
        /// counts as not found, and NotFound is returned.
        /// </summary>
        public ABStatus GetValueFromContactMethods(ContactMethodsDoc cMethods, ABPair filter, ABQuestion question, out Object answer)
        {
            answer = null;

            if (!(filter.Answer.Answer is String))
                return ABStatus.InvalidAnswerType;

            PhoneDoc phone = null;
            var type = filter.Answer.GetString();
            var found = false;

            if (String.Compare(type, "PRIMARY", true) == 0)
            {
                if (cMethods.GetPrimaryPhone(out phone) && phone.PhoneUnformatted.Trim().Length > 0)
                    found = true;
            }
            else if (type == "@")
            {
                // Uses the same integer overload of GetPhone that the phone enumeration calls with
                // ItemNum.
                if (cMethods.GetPhone(2, out phone) && phone.PhoneUnformatted.Trim().Length > 0)
                    found = true;
            }
            else if (cMethods.GetPhone(type, out phone) && phone.PhoneUnformatted.Trim().Length > 0)
                found = true;

            if (found)
                return GetValueFromPhone(phone, filter, question, out answer);

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Answers questions about one phone, with the same guards as GetValueFromAddr: a wildcard
        /// filter is refused and a further link is not handled.
        /// </summary>
        public ABStatus GetValueFromPhone(PhoneDoc phone, ABPair filter, ABQuestion question, out Object answer)
        {
            answer = null;

            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            ABPair next = filter.Next;

            if (next != null)
                return ABStatus.NotHandled;

            switch ((ABID) question.QuestionID)
            {
                case ABID.TYPE:
                    // Converted to display text by the translator, as for address types.
                    answer = _xm8State.Translator.PhoneTypeDescToDisplay(phone.Type);
                    return ABStatus.OK;
                case ABID.FORMATTED_PHONE_NUM:
                    // An empty extension and separator are passed, so this form never shows an
                    // extension. The number's own format and the cached dash setting are applied.
                    answer = PhoneFormatting.FormatPhone(phone.PhoneUnformatted, string.Empty, string.Empty, false, phone.Format, UseDashForAreaCodeSeparator);
                    return ABStatus.OK;
                case ABID.FORMATTED_PHONE_W_EXT:
                    // The same formatting, with the extension joined by RS.DEFAULT_PHONE_EXT_SEP.
                    answer = PhoneFormatting.FormatPhone(phone.PhoneUnformatted, phone.Extension, RS.DEFAULT_PHONE_EXT_SEP, false, phone.Format, UseDashForAreaCodeSeparator);
                    return ABStatus.OK;
                case ABID.PHONE_NUM:
                    // The stored digits, with no formatting applied.
                    answer = phone.PhoneUnformatted;
                    return ABStatus.OK;
                case ABID.PHONE_EXT:
                    answer = phone.Extension;
                    return ABStatus.OK;
                case ABID.IS_PRIMARY:
                    answer = phone.Primary;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        // **************************************************************** ABEnum

        public static ABStatus GetNextValueFromContact(ContactDoc contact,
                                                       ABPair filter,
                                                       ABQuestion question,
                                                       ABEnum abEnum,
                                                       out Object answer)
        {
            // Yields the current item of the collection named by the question, as its Type, or as
            // its Name for photos, not its value. The position comes from abEnum and is not
            // advanced here. A chained filter is followed only for COMPANY_QUICKCODE.
            answer = null;
            ABPair next = filter.Next;
            if (next != null)
            {
                switch ((ABID) next.Question.QuestionID)
                {
                    case ABID.COMPANY_QUICKCODE:
                        // The rest of the chain is enumerated against the contact's company, where
                        // any further link returns NotHandled.
                        return GetNextValueFromCompany(contact.Company, next, question, abEnum, out answer);
                    default:
                        return ABStatus.NotHandled;
                }
            }
            
            switch ((ABID) question.QuestionID)
            {
                case ABID.ADDRESS:
                    // Addresses are walked by key (LastAnswer), while phones and the lists below
                    // are walked by ItemNum.
                    return GetNextValueFromAddresses(contact.Addresses, abEnum, out answer);

                case ABID.PHONE:
                    return GetNextValueFromContactMethods(contact.ContactMethods, abEnum, out answer);

                case ABID.RELATIONSHIP:
                    {
                        // Relationships, dates and photos are enumerated by ItemNum. A null item
                        // ends the enumeration with NotFound.
                        var contactRelationship = contact.Relationships[abEnum.ItemNum];
                        if (contactRelationship != null)
                        {
                            answer = contactRelationship.Type;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    }

                case ABID.CONTACT_DATE_TYPE:
                    {
                        var contactData = contact.Dates[abEnum.ItemNum];
                        if (contactData != null)
                        {
                            answer = contactData.Type;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    }

                case ABID.CONTACT_EMPTY_ORDERED_PHOTOS:
                    {
                        // Photos yield their Name, whereas relationships and dates yield their
                        // Type.
                        var contactPhoto = contact.Photos[abEnum.ItemNum];
                        if (contactPhoto != null)
                        {
                            answer = contactPhoto.Name;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    }
            }

            return ABStatus.NotHandled;
        }

        public static ABStatus GetNextValueFromEstimator(EstimatorDoc estimator,
                                                         ABPair filter,
                                                         ABQuestion question,
                                                         ABEnum abEnum,
                                                         out Object answer)
        {
            // Estimators are enumerated exactly as contacts.
            return GetNextValueFromContact(estimator, filter, question, abEnum, out answer);
        }

        public static ABStatus GetNextValueFromPropertyContact(PropertyContactDoc propertyContact,
                                                               ABPair filter,
                                                               ABQuestion question,
                                                               ABEnum abEnum,
                                                               out Object answer)
        {
            // Property contacts are enumerated exactly as contacts.
            return GetNextValueFromContact(propertyContact, filter, question, abEnum, out answer);
        }

        public static ABStatus GetNextValueFromCompany(CompanyDoc company,
                                                       ABPair filter,
                                                       ABQuestion question,
                                                       ABEnum abEnum,
                                                       out Object answer)
        {
            // Company enumeration supports no chained filter at all: any Next link gives
            // NotHandled.
            answer = null;
            ABPair next = filter.Next;
            if (next != null)
                return ABStatus.NotHandled;

            switch ((ABID) question.QuestionID)
            {
                case ABID.ADDRESS:
                    return GetNextValueFromAddresses(company.Addresses, abEnum, out answer);
                case ABID.PHONE:
                    return GetNextValueFromContactMethods(company.ContactMethods, abEnum, out answer);
                case ABID.CONTACT_EMPTY_ORDERED_PHOTOS:
                    {
                        // Indexed by ItemNum. A null entry ends the walk with NotFound.
                        var companyPhoto = company.Photos[abEnum.ItemNum];
                        if (companyPhoto != null)
                        {
                            answer = companyPhoto.Name;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    }

            }

            return ABStatus.NotHandled;
        }

        public static ABStatus GetNextValueFromReference(ReferenceDoc reference,
                                                         ABPair filter,
                                                         ABQuestion question,
                                                         ABEnum abEnum,
                                                         out Object answer)
        {
            // References are enumerated by the company rules.
            return GetNextValueFromCompany(reference, filter, question, abEnum, out answer);
        }

        public static ABStatus GetNextValueFromContractor(ContractorDoc contractor,
                                                          ABPair filter,
                                                          ABQuestion question,
                                                          ABEnum abEnum,
                                                          out Object answer)
        {
            // Contractors are enumerated by the company rules.
            return GetNextValueFromCompany(contractor, filter, question, abEnum, out answer);
        }

        /// <summary>
        /// Walks non-empty addresses in GetFirst/GetNext order. ItemNum 0 starts from the first
        /// address, and any other ItemNum resumes after the address whose type equals
        /// abEnum.LastAnswer, which each OK result overwrites with the returned type. Example: with
        /// Home (empty) and Work, ItemNum 0 skips Home and returns "Work". A call with ItemNum 1
        /// then finds Work, GetNext fails, and NotFound is returned.
        /// </summary>
        public static ABStatus GetNextValueFromAddresses(AddressesDoc addresses,
                                                         ABEnum abEnum,
                                                         out Object answer)
        {
            AddressDoc address = null;
            // LastAnswer is cast to String, so it must hold a string or null when this is called.
            var lastAnswer = (String) abEnum.LastAnswer;

            if (abEnum.ItemNum == 0)
            {
                if (addresses.GetFirst(out address))
                {
                    if (!address.IsAddressEmpty())
                    {
                        answer = address.Type;
                        abEnum.LastAnswer = answer;
                        return ABStatus.OK;
                    }

                    // An empty first address is skipped by treating its type as the last answer,
                    // so the loop below starts right after it.
                    lastAnswer = address.Type;
                }
                else
                {
                    // With no addresses at all, the walk ends at once.
                    answer = null;
                    return ABStatus.NotFound;
                }
            }

            if (addresses.Get(lastAnswer, out address))
            {
                // Running off the end, or not finding lastAnswer, ends the walk with
                // NotFound.
                while (addresses.GetNext(ref address))
                {
                    if (!address.IsAddressEmpty())
                    {
                        answer = address.Type;
                        abEnum.LastAnswer = answer;
                        return ABStatus.OK;
                    }
                }
            }

            answer = null;
            return ABStatus.NotFound;
        }

        public static ABStatus GetNextValueFromContactMethods(ContactMethodsDoc cMethods,
                                                              ABEnum abEnum,
                                                              out Object answer)
        {
            PhoneDoc phone = null;

            // The phone at position ItemNum is yielded by type. Unlike GetValueFromContactMethods,
            // phones with blank numbers are not skipped.
            if (cMethods.GetPhone(abEnum.ItemNum, out phone))
            {
                answer = phone.Type;
                return ABStatus.OK;
            }

            answer = null;
            return ABStatus.NotFound;
        }
    }
}
