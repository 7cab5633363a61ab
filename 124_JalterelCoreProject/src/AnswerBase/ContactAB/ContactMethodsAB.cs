/*
 * Answers questions about a contact's phone numbers. GetValue takes a string phone selector from
 * the filter, upper-cases it, and resolves it to a PhoneAB. The primary, business, mobile and
 * second phones come from lazily built, cached properties, and any other selector is looked up as
 * a type name in the contact-methods document. The chosen PhoneAB then answers the question. Each
 * cached property sets a nullable has-flag on its first read, and GetValue reads that flag only
 * after reading the property, which is the order the flags need.
 */
using System;
using System.Text;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class ContactMethodsAB : IAnswerBase
    {
        private IContactMethodsDoc _cMethods;
        private ITranslator _translator;
        
        /// <summary>
        /// Null until the matching property is first read. After that it is true only when a phone
        /// was found and its unformatted number is not blank after trimming.
        /// </summary>
        private bool? _hasPrimary;
        private bool? _hasBusiness;
        private bool? _hasMobile;
        private bool? _has2nd;
        /// <summary>
        /// Passed to every PhoneAB this instance creates, where it controls the area-code separator
        /// in formatted numbers.
        /// </summary>
        private bool _useDashForAreaCodeSeparator;

        private PhoneAB _primary;
        private PhoneAB _business;
        private PhoneAB _mobile;
        private PhoneAB _2nd;

        /// <summary>
        /// Selector values are compared against the upper-cased filter answer; SECOND matches the
        /// literal "@".
        /// </summary>
        internal const string PRIMARY = "PRIMARY";
        internal const string BUSINESS = "BUSINESS";
        internal const string MOBILE = "MOBILE";
        internal const string SECOND = "@";
        
        /// <summary>
        /// This overload lets the caller choose the dash setting. The two-argument one takes it
        /// from the FormatPhoneAreaCodeWithDashOnReports availability flag of state.
        /// </summary>
        public ContactMethodsAB(IContactMethodsDoc cMethods, IGeneralDataProvider state, bool useDashForAreaCodeSeparator)
            : this(cMethods, state.GetTranslator(), useDashForAreaCodeSeparator, state.GetBuildTypeProduct())
        {
        }

        public ContactMethodsAB(IContactMethodsDoc cMethods, IGeneralDataProvider state)
            : this(cMethods, state.GetTranslator(), state.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), state.GetBuildTypeProduct())
        {
        }

        public ContactMethodsAB(IContactMethodsDoc cMethods, ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct)
        {
            _translator = translator;
            _cMethods = cMethods;
            _useDashForAreaCodeSeparator = useDashForAreaCodeSeparator;
        }

        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;

            ABStatus status;

            // A non-string selector gives InvalidAnswerType before any phone lookup.
            if (filter.Answer.Answer is string == false)
            {
                status = ABStatus.InvalidAnswerType;
            }
            else
            {
                PhoneAB value = null;
                bool found = false;
                IPhoneDoc itemByType = null;
                
                // Upper-casing makes selectors case-insensitive, e.g. "mobile" matches MOBILE. In
                // the default branch the upper-cased text is also what is looked up as a type.
                string filterAsString = filter.Answer.GetString().ToUpper();
                switch (filterAsString)
                {
                    case PRIMARY:
                        // The property is read before its has-flag because its first read fills
                        // the flag, so .Value is not read on an empty nullable in any of these
                        // cases.
                        value = Primary;
                        found = _hasPrimary.Value;
                        break;
                    case BUSINESS:
                        value = Business;
                        found = _hasBusiness.Value;
                        break;
                    case MOBILE:
                        value = Mobile;
                        found = _hasMobile.Value;
                        break;
                    case SECOND:
                        value = Secondary;
                        found = _has2nd.Value;
                        break;
                    default:
                        // Any other selector is treated as a phone type name. A phone that is
                        // found but has a blank number counts as not found, and no PhoneAB is
                        // cached for it.
                        if (_cMethods.GetPhone(filterAsString, out itemByType))
                        {
                            found = itemByType.PhoneUnformatted().Trim().Length > 0;
                            value = found && itemByType != null ? new PhoneAB(itemByType, _translator, _useDashForAreaCodeSeparator) : null;
                        }
                        break;
                }

                // NotFound covers both a missing phone and one whose number is blank.
                if (found == false)
                {
                    status = ABStatus.NotFound;
                }
                else
                {
                    // The same filter is passed on; PhoneAB returns NotHandled if further filter
                    // steps follow.
                    status = value.GetValue(filter, question, out answer);
                }
            }

            return status;
        }

        /// <summary>
        /// Answers with the type of the phone at abEnum.ItemNum, or with null and NotFound when no
        /// phone exists at that item number.
        /// </summary>
        public static ABStatus GetNextVal(IContactMethodsDoc cMethods, ABEnum abEnum, out object answer)
        {
            IPhoneDoc itemByType;
            if (cMethods.GetPhone(abEnum.ItemNum, out itemByType))
            {
                answer = itemByType.Type;
                return ABStatus.OK;
            }

            answer = null;
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Built once. When no primary phone exists, an empty item from CreateItem is wrapped, so
        /// the property returns a PhoneAB even though its has-flag is false.
        /// </summary>
        public PhoneAB Primary
        {
            get
            {
                if (_primary == null && _hasPrimary.HasValue == false)
                {
                    IPhoneDoc phone;
                    if (_cMethods.GetPrimaryPhone(out phone))
                    {
                        _hasPrimary = phone.PhoneUnformatted().Trim().Length > 0;
                    }
                    else
                    {
                        _hasPrimary = false;
                        phone = _cMethods.CreateItem();
                    }
                    
                    _primary = new PhoneAB(phone, _translator, _useDashForAreaCodeSeparator);
                }
                return _primary;
            }
        }

        public PhoneAB Business
        {
            get
            {
                if (_business == null && _hasBusiness.HasValue == false)
                {
                    IPhoneDoc phone;
                    if (_cMethods.GetPhone("Business", out phone))
                    {
                        _hasBusiness = phone.PhoneUnformatted().Trim().Length > 0;
                    }
                    else
                    {
                        _hasBusiness = false;
                        phone = _cMethods.CreateItem();
                    }

                    _business = new PhoneAB(phone, _translator, _useDashForAreaCodeSeparator); 
                }

                return _business;
            }
        }

        /// <summary>
        /// Looks for a "Mobile" phone, then a "Cellular" one. The first one found decides the flag,
        /// even if its number is blank.
        /// </summary>
        public PhoneAB Mobile
        {
            get
            {
                if (_mobile == null && _hasMobile.HasValue == false)
                {
                    IPhoneDoc phone;
                    if (_cMethods.GetPhone("Mobile", out phone))
                    {
                        _hasMobile = phone.PhoneUnformatted().Trim().Length > 0;
                    }
                    else if (_cMethods.GetPhone("Cellular", out phone))
                    {
                        _hasMobile = phone.PhoneUnformatted().Trim().Length > 0;
                    }
                    else
                    {
                        _hasMobile = false;
                        phone = _cMethods.CreateItem();
                    }

                    _mobile = new PhoneAB(phone, _translator, _useDashForAreaCodeSeparator); 
                }

                return _mobile;
            }
        }

        /// <summary>
        /// The second phone is found by item number 1 rather than by type name.
        /// </summary>
        public PhoneAB Secondary
        {
            get
            {
                if (_2nd == null && _has2nd.HasValue == false)
                {
                    IPhoneDoc phone;
                    if (_cMethods.GetPhone(1, out phone))
                    {
                        _has2nd = phone.PhoneUnformatted().Trim().Length > 0;
                    }
                    else
                    {
                        _has2nd = false;
                        phone = _cMethods.CreateItem();
                    }

                    _2nd = new PhoneAB(phone, _translator, _useDashForAreaCodeSeparator); 
                }

                return _2nd;
            }
        }

        /// <summary>
        /// Answers leaf questions about one phone document, reading the document on each request.
        /// </summary>
        public class PhoneAB
        {
            private IPhoneDoc _phone;
            private ITranslator _translator;

            public PhoneAB(IPhoneDoc phone, ITranslator translator, bool useDashForAreaCodeSeparator)
            {
                _phone = phone;
                _translator = translator;
                UseDashForAreaCodeSeparator = useDashForAreaCodeSeparator;
            }

            /// <summary>
            /// Unlike the list-level answer bases, a wildcard filter here gives
            /// WildcardNotSupported. Any further filter step gives NotHandled, since nothing below
            /// a phone is answered here.
            /// </summary>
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
                    case ABID.TYPE:
                        answer = Type;
                        return ABStatus.OK;
                    case ABID.PHONE_NUM:
                        answer = PhoneNumber;
                        return ABStatus.OK;
                    case ABID.PHONE_EXT:
                        answer = PhoneExt;
                        return ABStatus.OK;
                    case ABID.FORMATTED_PHONE_NUM:
                        answer = FormattedPhoneNumber;
                        return ABStatus.OK;
                    case ABID.FORMATTED_PHONE_W_EXT:
                        answer = FormattedPhoneWithExt;
                        return ABStatus.OK;
                    case ABID.IS_PRIMARY:
                        answer = IsPrimary;
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;

                }
            }

            public bool UseDashForAreaCodeSeparator { get; private set; }

            public string Type
            {
                get
                {
                    return _translator.PhoneTypeDescToDisplay(_phone.Type);
                }
            }

            public string PhoneNumber
            {
                get
                {
                    return _phone.PhoneUnformatted();
                }
            }

            public string PhoneExt
            {
                get 
                {
                    return _phone.Extension;
                }
            }

            public string FormattedPhoneNumber
            {
                get
                {
                    // Formatted without an extension: empty extension and separator strings are
                    // passed, with the phone's own format and the dash setting.
                    return PhoneFormatting.FormatPhone(_phone.PhoneUnformatted(), string.Empty, string.Empty, false, _phone.Format, UseDashForAreaCodeSeparator);
                }
            }

            public string FormattedPhoneWithExt
            {
                get
                {
                    // Adds the extension, using the default extension separator from the resource
                    // strings.
                    return PhoneFormatting.FormatPhone(_phone.PhoneUnformatted(), _phone.Extension, ResourceStrings.Data.RS.DEFAULT_PHONE_EXT_SEP, false, _phone.Format, UseDashForAreaCodeSeparator);
                }
            }

            public bool IsPrimary
            {
                get
                {
                    return _phone.Primary;
                }
            }

            /// <summary>
            /// Display text is the formatted number with its extension.
            /// </summary>
            public override string ToString()
            {
                return FormattedPhoneWithExt;
            }
        }
    }
}
