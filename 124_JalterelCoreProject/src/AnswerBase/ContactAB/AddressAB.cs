/*
 * Wraps one address document, plus the contact's phone methods, to answer report questions about
 * it. GetValue first screens the filter. It then maps the question ID to one of the read-only
 * properties, and each property formats data from the address document, the contact methods or the
 * translator. The dash option and the build product are fixed at construction: the dash option
 * shapes phone numbers and the build product feeds the validity check. Every answer is recomputed
 * on each call, and nothing is cached or changed after construction.
 */
using System;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class AddressAB : IAnswerBase
    {
        ITranslator _translator;
        IAddressDoc _address;
        string _name;
        /// <summary>
        /// May be null; each phone-related property checks for null before use, and then returns no
        /// phone text.
        /// </summary>
        IContactMethodsDoc _cMethods;
        bool _useDashForAreaCodeSeparator;
        BuildProductEnum _buildProduct;

        public AddressAB(IAddressDoc address, IContactMethodsDoc cMethods, string name, ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct)
        {
            _address = address;
            _translator = translator;
            _name = name;
            _cMethods = cMethods;
            _useDashForAreaCodeSeparator = useDashForAreaCodeSeparator;
            _buildProduct = buildProduct;
        }

        /// <summary>
        /// Takes the translator, the area-code dash option and the build product from the data
        /// provider, then chains to the full constructor.
        /// </summary>
        public AddressAB(IAddressDoc address, IContactMethodsDoc cMethods, string name, Busi.IGeneralDataProvider state)
            :this(address, cMethods, name, state.GetTranslator(), state.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), state.GetBuildTypeProduct())
        {
        }

        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;
            
            // A filter that asks for all answers gets WildcardNotSupported, and answer stays null.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            else if (filter.Next != null)
                return ABStatus.NotHandled;

            // Each matched ID sets answer and returns OK. Any other ID returns NotHandled with
            // answer left null.
            switch ((ABID)question.QuestionID)
            {
                case ABID.IS_ADDRESS_BLANK:
                {
                    answer = IsAddressEmpty;
                    return ABStatus.OK;
                }
                case ABID.NAME_STREET_CSZ:
                {
                    answer = this.NameStreetCSZ;
                    return ABStatus.OK;
                }
                case ABID.STREET_CSZ_PHONE_FAX:
                {
                    answer = this.StreetCSZPhoneFax;
                    return ABStatus.OK;
                }
                case ABID.TYPE:
                {
                    answer = this.Type;
                    return ABStatus.OK;
                }
                case ABID.STREET:
                {
                    answer = this.Street;
                    return ABStatus.OK;
                }
                case ABID.CITY:
                {
                    answer = this.City;
                    return ABStatus.OK;
                }
                case ABID.STATE:
                {
                    answer = this.State;
                    return ABStatus.OK;
                }
                case ABID.ZIP:
                {
                    answer = this.Zip;
                    return ABStatus.OK;
                }
                case ABID.STATE_ZIP:
                {
                    answer = this.StateZip;
                    return ABStatus.OK;
                }
                case ABID.CITY_STATE_ZIP:
                {
                    answer = this.CityStateZip;
                    return ABStatus.OK;
                }
                case ABID.STREET_CSZ:
                {
                    answer = this.StreetCSZ;
                    return ABStatus.OK;
                }
                case ABID.COUNTRY:
                {
                    // Answers the country enum as an int, the same value the Country property
                    // gives.
                    answer = (int)_address.Country;
                    return ABStatus.OK;
                }
                case ABID.COUNTRY_NAME:
                {
                    answer = this.CountryName;
                    return ABStatus.OK;
                }
                case ABID.IS_PRIMARY:
                {
                    answer = IsPrimary;
                    return ABStatus.OK;
                }
                case ABID.FORMATTED_ADDR:
                {
                    answer = FormattedAddress;
                    return ABStatus.OK;
                }
                case ABID.FORMATTED_ADDR_W_CNTRY:
                {
                    answer = FormattedAddressWithCountry;
                    return ABStatus.OK;
                }
                case ABID.VALID:
                {
                    answer = Valid;
                    return ABStatus.OK;
                }
                case ABID.LATITUDE:
                {
                    answer = Latitude;
                    return ABStatus.OK;
                }
                case ABID.LONGITUDE:
                {
                    answer = Longitude;
                    return ABStatus.OK;
                }
                default:
                {
                    return ABStatus.NotHandled;
                }
            }
        }

        /// <summary>
        /// The address type as display text, produced by the translator from the document's type
        /// value.
        /// </summary>
        public string Type
        {
            get
            {
                return _translator.AddressTypeDescToDisplay(_address.Type);
            }
        }

        /// <summary>
        /// Joins all street lines with newlines. Streets below returns exactly the same text.
        /// </summary>
        public string Street
        {
            get
            {
                return _address.AllStreets("\n"); 
            }
        }

        public string Streets
        {
            get
            {
                return _address.AllStreets("\n"); 
            }
        }

        public string City
        {
            get
            {
                return _address.City;
            }
        }

        public string State
        {
            get
            {
                return _address.State;
            }
        }

        /// <summary>
        /// Alias for Postal.
        /// </summary>
        public string Zip
        {
            get
            {
                return this.Postal;
            }
        }

        public string Postal
        {
            get
            {
                return _address.Postal;
            }
        }

        public string StateZip
        {
            get
            {
                return _address.StatePostal();
            }
        }

        public string CityStateZip
        {
            get
            {
                return _address.CityStatePostal();
            }
        }

        public string StreetCSZ
        {
            get
            {
                // Street, city, state and postal joined with ", ", unlike NameStreetCSZ, which
                // uses "; ".
                return _address.StreetCityStatePostal(", ");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Puts the name in front of the address with "; ". With name "Acme" and address text "1
        /// Main; Town, ST 12345", the result is "Acme; 1 Main; Town, ST 12345". An empty address
        /// gives "Acme" alone, and an empty name gives just the address text. _name must be
        /// non-null because its Length is read.
        /// </summary>
        public string NameStreetCSZ
        {
            get
            {
                string s = _address.StreetCityStatePostal("; ");
                if (_name.Length > 0)
                {
                    if (s.Length > 0)
                        s = _name + "; " + s;
                    else
                        s = _name;
                }

                return s;
            }
        }

        public int Country
        {
            get
            {
                return (int) _address.Country;
            }
        }

        public string CountryName
        {
            get
            {
                // Looks up the display name for the country enum through Busi.Country.
                return Busi.Country.GetName(_address.Country);
            }
        }

        public bool IsPrimary
        {
            get
            {
                return _address.Primary;
            }
        }

        public string FormattedAddress
        {
            get
            {
                // The false flag leaves out the country; FormattedAddressWithCountry passes true.
                // Both pass CountryName so the formatter has the country text.
                return _address.FullyFormatted(false, this.CountryName);
            }
        }

        public string FormattedAddressWithCountry
        {
            get
            {
                return _address.FullyFormatted(true, this.CountryName);
            }
        }

        public bool Valid
        {
            get
            {
                // Passes the build product as an int, so the answer can differ between build
                // products for the same address.
                return _address.IsValidForXV((int)_buildProduct);
            }
        }

        public string Latitude
        {
            get
            {
                return _address.Latitude;
            }
        }

        public string Longitude
        {
            get
            {
                return _address.Longitude;
            }
        }

        /// <summary>
        /// Returns "" when there are no contact methods or no primary phone. Otherwise it formats
        /// the number with the RS.CONTACT_EXT_ resource string and the dash option.
        /// </summary>
        public string PrimaryPhone 
        {
            get 
            {
                IPhoneDoc phone;
                if (_cMethods != null && _cMethods.GetPrimaryPhone(out phone))
                {
                    return phone.GetFullPhoneNumber(RS.CONTACT_EXT_, _useDashForAreaCodeSeparator);
                }
                else
                    return "";

            }
        }

        /// <summary>
        /// Blank only when the address part and the state are both empty, so an address holding
        /// only a state counts as not blank.
        /// </summary>
        public bool IsAddressEmpty
        {
            get
            {
                return _address.IsAddressEmpty() && _address.IsStateEmpty();
            }
        }

        /// <summary>
        /// Joins the pieces with " * ". For example, streets "1 Main, Apt 2" and city line "Town,
        /// ST 12345", a primary phone P and a fax F give "1 Main, Apt 2 * Town, ST 12345 * P * Fax
        /// F".
        /// </summary>
        public string StreetCSZPhoneFax
        {
            get 
            {
                string s;

                // Only the document's address-emptiness check is used here, not the state, so the
                // street and city part is dropped whenever the address part is empty.
                if (!_address.IsAddressEmpty())
                    s = _address.AllStreets(", ") + " * " + _address.CityStatePostal();
                else
                    s = "";

                IPhoneDoc phone;
                if (_cMethods != null && _cMethods.GetPrimaryPhone(out phone))
                {
                    string ph = phone.GetFullPhoneNumber(RS.CONTACT_EXT_, _useDashForAreaCodeSeparator);
                    // With no address text, the phone stands alone, without a leading separator.
                    s += (string.IsNullOrEmpty(s) ? ph : " * " + ph);
                }

                // The fax is looked up under the method name "Fax" and gets a "Fax " label.
                if (_cMethods != null && _cMethods.GetPhone("Fax", out phone))
                    s += " * Fax " + phone.GetFullPhoneNumber(RS.CONTACT_EXT_, _useDashForAreaCodeSeparator);

                return s;
            }
        }
    }
}
