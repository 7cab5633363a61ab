/*
 * Wraps an AddressDoc in a form-friendly model for editing, checking and displaying one address.
 * Most properties read and write the document directly, while a country model and a postal-code
 * model follow its country and postal value. Every constructor ends in Init, which fills in a
 * default country, rebuilds both helper models and sets field visibility. The address type is held
 * in English in the document and shown translated through a pair of mapping methods. The region
 * flag from RegionUtil chooses whether the state or the county field is used, how postals are
 * formatted and which validation rules apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Newtonsoft.Json;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data.Contact;

namespace Shared.Models
{
    public class AddressModel
    {
        /// <summary>
        /// Set in Init and replaced whenever the document is replaced; the CountryType setter keeps
        /// its country in step with AddressDoc.Country.
        /// </summary>
        private CountryModel _countryModel;
        /// <summary>
        /// Set in Init, where it also gets its mask; the Postal setter writes the same value here
        /// and to the document.
        /// </summary>
        private PostalCodeModel _postalModel;

        /// <summary>
        /// Field initializers run before any constructor body, so the preferences are ready when
        /// Init calls SetCountryType to pick a default country.
        /// </summary>
        private IPreferences _preferences = FactoryManager.PreferenceFactory.Create();

        public string Latitude
        {
            get { return AddressDoc.Latitude; }
            set { AddressDoc.Latitude = value; }
        }

        public string Longitude
        {
            get { return AddressDoc.Longitude; }
            set { AddressDoc.Longitude = value; }
        }

        public bool IsPrimary
        {
            get { return AddressDoc.Primary; }
            set { AddressDoc.Primary = value; }
        }

        public bool IsAddressModifiable { get; set; }

        /// <summary>
        /// Tells whether the user should be allowed to manually modify the zip or not.
        /// </summary>
        public bool ZipEnabled { get; set; }

        /// <summary>
        /// This value will be localized
        /// </summary>
        [CanBeNull]
        public string AddressType
        {
            // Reading turns the stored English value into the current language, and an unknown
            // stored value reads as an empty string. Writing maps a localized value back to
            // English.
            get { return TranslateAddressType(AddressDoc.Type); }
            set { AddressDoc.Type = UntranslateAddressType(value); }
        }

        /// <summary>
        /// These values will be localized
        /// </summary>
        public static List<string> AddressTypesTranslated => new List<string>
        {
            RS.ADDRESS_TYPE_PROPERTY, RS.ADDRESS_TYPE_HOME, RS.ADDRESS_TYPE_BUSINESS, RS.ADDRESS_TYPE_BILLING
        };

        /// <summary>
        /// The mask comes from SetUpPostalCodeMask, which Init runs for the starting country and
        /// SetCountry runs again when the postal field is visible.
        /// </summary>
        [NotNull]
        public string PostalCodeMask => _postalModel.PostalCodeMask;

        [NotNull]
        public AddressDoc AddressDoc { get; private set; }

        /// <summary>
        /// Tells whether the user should be allowed to modify the street field
        /// </summary>
        public bool IsStreet2Visible
        {
            // The second street line is shown only in the global region.
            get { return RegionUtil.IsGlobal; }
        }

        /// <summary>
        /// Starts true, then Init and SetCountry recompute it from the feature flags for the
        /// current country.
        /// </summary>
        public bool IsStateVisible { get; private set; } = true;

        /// <summary>
        /// Starts true and is recomputed in Init and SetCountry. When it is false, Init leaves the
        /// postal model's value empty.
        /// </summary>
        public bool IsPostalVisible { get; private set; } = true;

        [NotNull]
        public bool IsStreet3Visible => MobileFeatureFlags.Street3IsVisible(CountryType);

        [NotNull]
        public CountryType CountryType
        {
            // Read from the country model, which Init builds from AddressDoc.Country, so both
            // agree after Init.
            get { return _countryModel.Country; }
            // Private, so outside callers change the country through SetCountry, which also resets
            // visibility, state, county and the mask.
            private set
            {
                // Both copies are written so the country model and the document stay in agreement.
                _countryModel.Country = value;
                AddressDoc.Country = value;
            }
        }

        /// <summary>
        /// Used by the UK, Japan, Mexico and France display formats. In the global region it turns
        /// a county name into its abbreviation when one is known, and otherwise returns the stored
        /// county text unchanged.
        /// </summary>
        private string StateOrAbbreviatedCounty
        {
            get
            {
                if (IsStateVisible)
                {
                    if (!RegionUtil.IsGlobal)
                    {
                        return AddressDoc.State;
                    }
                    return State.GetStateAbbrevFromName(CountryType, AddressDoc.County) ?? AddressDoc.County;
                }
                return "";
            }
        }

        /// <summary>
        /// Will be county for global regions
        /// </summary>
        public string StateCounty
        {
            // Outside the global region this returns the raw State field, and in the global region
            // the raw County field. A hidden state field always gives an empty string.
            get
            {
                if (IsStateVisible)
                {
                    if (!RegionUtil.IsGlobal)
                    {
                        return AddressDoc.State;
                    }
                    return AddressDoc.County;
                }
                return "";
            }
        }

        [NotNull]
        public string Postal
        {
            get { return _postalModel.Postal; }
            set
            {
                // Null and empty values skip formatting, so clearing the postal stores the empty
                // value as given.
                if (!string.IsNullOrEmpty(value))
                {
                    // The global region always formats with UK rules and every other region with
                    // USA rules, whatever the address's own country is.
                    value = ZipCodeFormatting.FormatPostal(RegionUtil.IsGlobal ? AddressFormats.UnitedKingdom : AddressFormats.USA, value);
                }

                // The same formatted value goes to both the postal model and the document, so
                // validation and storage see one value.
                _postalModel.Postal = value;
                AddressDoc.Postal = value;
            }
        }

        //Returns postal code without special characters and spaces so that it can be used in geocoding api.
        [NotNull]
        public string UnformattedPostal => AddressDoc.PostalUnformatted();

        [NotNull]
        public string Street
        {
            get { return AddressDoc.Street; }
            set { AddressDoc.Street = value; }
        }

        [NotNull]
        public string Street2
        {
            get { return AddressDoc.Street2; }
            set { AddressDoc.Street2 = value; }
        }
        
        [NotNull]
        public string Street3
        {
            get { return AddressDoc.Street3; }
            set { AddressDoc.Street3 = value; }
        }

        /// <summary>
        /// This is internationally synonymous with city
        /// </summary>
        [NotNull]
        public string City
        {
            get { return AddressDoc.City; }
            set { AddressDoc.City = value; }
        }

        /// <summary>
        /// Only street, city and postal are checked; country, state and county do not count as
        /// content.
        /// </summary>
        public bool AreAllFieldsEmpty => string.IsNullOrEmpty(StreetDisplay) && 
                                      string.IsNullOrEmpty(City) && 
                                      string.IsNullOrEmpty(Postal);

        /// <summary>
        /// Compares the untranslated document value, so the check works in any display language.
        /// </summary>
        public bool CanAddMeasurementRequest => AddressDoc.Type == "Property" &&
                                                !RegionUtil.IsGlobal &&
                                                _preferences.IsLoggedIn;

        /// <summary>
        /// Joins the street lines, skipping empty extra lines. For example Street "A", Street2 ""
        /// and Street3 "C" give "A\nC".
        /// </summary>
        private string StreetDisplay
        {
            get
            {
                var streetDisplay = Street;
                if (!string.IsNullOrEmpty(Street2)) streetDisplay += "\n" + Street2;
                if (!string.IsNullOrEmpty(Street3)) streetDisplay += "\n" + Street3;
                return streetDisplay;
            }
        }

        public string SameAsType
        {
            // Translated the same way as AddressType, so an unknown stored value reads as an empty
            // string.
            get { return TranslateAddressType(AddressDoc.SameAsType); }
            set { AddressDoc.SameAsType = UntranslateAddressType(value); }
        }

        public string UntranslatedAddressType => AddressDoc.Type;

        public string UntranslatedSameAsType => AddressDoc.SameAsType;

        /// <summary>
        /// This wants a raw type and gives back an addressType translated to the current local language
        /// </summary>
        private string TranslateAddressType(string addressType)
        {
            // A null or unrecognized raw value falls through every case to the empty string.
            switch (addressType)
            {
                case "Property": return RS.ADDRESS_TYPE_PROPERTY;
                case "Home": return RS.ADDRESS_TYPE_HOME;
                case "Business": return RS.ADDRESS_TYPE_BUSINESS;
                case "Billing": return RS.ADDRESS_TYPE_BILLING;
            }
            return string.Empty;
        }

        /// <summary>
        /// This wants a localized address and gives back an addressType in English
        /// </summary>
        private string UntranslateAddressType(string addressType)
        {
            // A null value is stored as an empty type instead of failing the dictionary lookup.
            if (addressType == null)
            {
                return string.Empty;
            }

            // Built on each call from the current RS strings, so the lookup follows the language
            // in force at that moment.
            var map = new Dictionary<string, string>
            {
                {RS.ADDRESS_TYPE_PROPERTY, "Property"},
                {RS.ADDRESS_TYPE_HOME, "Home"},
                {RS.ADDRESS_TYPE_BUSINESS, "Business"},
                {RS.ADDRESS_TYPE_BILLING, "Billing"}
            };

            if (map.TryGetValue(addressType, out var untranslated))
            {
                return untranslated;
            }
            // An unrecognized value is stored as given, so raw English values such as "Home" pass
            // through unchanged.
            return addressType;
        }

        public List<string> GetCountries()
        {
            return _countryModel.GetCountries();
        }

        /// <summary>
        /// Returns a list of countries for display values.
        /// </summary>
        public List<string> GetAddressCountryOptions()
        {
            // The list offered depends on the region: the global product list there, the US list
            // elsewhere.
            return _countryModel.GetAddressCountryNames(RegionUtil.IsGlobal ? CountryProductType.Global : CountryProductType.US);
        }

        /// <summary>
        /// A primary address type has the primary label after the address text.
        /// </summary>
        public string GetAddressTypeWithPrimaryDisplayString()
        {
            // A primary address gets RS.PRIMARY in parentheses after the translated type; any
            // other address gets the type alone.
            return IsPrimary ? $"{AddressType} ({RS.PRIMARY})" : AddressType;
        }

        public List<string> GetStateCountyNames()
        {
            // The global region lists full county names and other regions list abbreviations. The
            // result is null when the state field is hidden or the country has no state
            // information.
            var countyList = RegionUtil.IsGlobal ? GetStateCountyFullNames() : GetStateCountyAbbreviatedNames();
            countyList?.Sort();
            return countyList;
        }

        public List<string> GetStateCountyAbbreviatedNames()
        {
            List<string> names = null;
            if (IsStateVisible)
            {
                // CountryInfo may be null, in which case names stays null and the caller gets
                // null.
                names = _countryModel.CountryInfo?.GetAbbreviatedStates();
            }
            names?.Sort();
            return names;
        }

        public List<string> GetStateCountyFullNames()
        {
            List<string> names = null;
            if (IsStateVisible)
            {
                // Full names from the country info, sorted below; null under the same conditions
                // as the abbreviated list.
                names = _countryModel.CountryInfo?.GetValues();
            }
            names?.Sort();
            return names;
        }

        /// <summary>
        /// Sets country
        /// </summary>
        public void SetCountry(CountryType countryType)
        {
            // Returning early for the same country keeps the current state and county from being
            // cleared.
            if (CountryType == countryType) return;
            CountryType = countryType;
            // Visibility is recomputed from the country model, which the CountryType setter has
            // just updated.
            IsStateVisible = MobileFeatureFlags.StateFieldIsVisible(_countryModel.Country);
            IsPostalVisible = MobileFeatureFlags.PostalFieldIsVisible(_countryModel.Country);
            // Moving to a real country clears the state and county so values from the old country
            // are not kept. Moving to None leaves them as they are.
            if (countryType != CountryType.None)
            {
                AddressDoc.State = string.Empty;
                AddressDoc.County = string.Empty;
            }

            // The mask is refreshed only when the postal field shows; otherwise the previous
            // country's mask stays.
            if (IsPostalVisible)
            {
                _postalModel.SetUpPostalCodeMask(countryType);
            }
        }

        public void SetStateCounty(string stateCounty)
        {
            // Invalid or hidden input is dropped without any error, so callers that need feedback
            // should call IsStateCountyValid first.
            if (IsStateVisible && IsStateCountyValid(stateCounty))
            {
                SetStateCountyInternal(stateCounty);
            }
        }

        /// <summary>
        /// Should only be called after you've made sure the param is a valid state/county
        /// </summary>
        private void SetStateCountyInternal(string stateCounty)
        {
            // A full state name is stored as its abbreviation when the lookup finds one, and any
            // other text is stored as given.
            var abbr = State.GetStateAbbrevFromName(_countryModel.Country, stateCounty) ?? stateCounty;
            // The global region stores the value in County and every other region stores it in
            // State, which matches what StateCounty reads back.
            if (RegionUtil.IsGlobal)
            {
                AddressDoc.County = abbr;
            }
            else
            {
                AddressDoc.State = abbr;
            }
        }

        public bool IsStateCountyValid(string state)
        {
            if (RegionUtil.IsGlobal) { return true; } // Skip all checks for Global addresses
            // Outside the global region an empty state always fails, and a non-empty one must
            // belong to the current country.
            if (string.IsNullOrEmpty(state)) { return false; }
            return State.IsStateInCountry(_countryModel.Country, state);
        }

        /// <summary>
        /// Checks run in the order street, state or county, then postal, and the first failure ends
        /// the check with its message in error. An empty error means the address passed.
        /// </summary>
        public bool IsValid(out string error)
        {
            error = string.Empty;

            // An address marked as not modifiable always passes and is never checked.
            if (!IsAddressModifiable)
            {
                return true;
            }

            if (string.IsNullOrEmpty(Street))
            {
                error = RS.ENTER_STREET;
                return false;
            }

            if (!IsStateCountyValid(StateCounty))
            {
                // Canada gets the province wording and every other country the state wording.
                error = CountryType == CountryType.Canada ? RS.THE_PROVINCE_FIELD_CANNOT_BE_BLANK : RS.THE_STATE_FIELD_CANNOT_BE_BLANK;
                return false;
            }

            // The postal model writes its own message into error when the postal is rejected.
            if (!_postalModel.IsPostalValid(_countryModel.Country, out error))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies entire address model and document.
        /// </summary>
        public void Copy(AddressModel model)
        {
            // The source document is cloned into a new one and Init runs on it, so this model gets
            // fresh country and postal models. ZipEnabled and IsAddressModifiable are reset to
            // true rather than copied.
            var addressDoc = new AddressDoc();
            addressDoc.CloneReferenceFrom(model.AddressDoc);
            Init(addressDoc);
        }

        /// <summary>
        /// Copy all address fields from another model
        /// </summary>
        public void CopyAddressFields(AddressModel model)
        {
            // The country goes first because SetCountry clears the state and county; setting those
            // afterwards keeps them. The state or county is written without validation.
            SetCountry(model.CountryType);
            Street = model.Street;
            Street2 = model.Street2;
            Street3 = model.Street3;
            City = model.City;
            SetStateCountyInternal(model.StateCounty);
            Postal = model.Postal;
            // The current SameAsType is kept when the source has none.
            SameAsType = !string.IsNullOrEmpty(model.SameAsType) ? model.SameAsType : SameAsType;
        }

        /// <summary>
        /// AddressType and SameAsType are written in their translated form, and StateCounty is the
        /// raw state or county for the region.
        /// </summary>
        public AddressJSON CreateAddressJSON() =>
            new AddressJSON
            {
                CountryType = (int) CountryType,
                AddressType = AddressType,
                City = City,
                IsPrimary = IsPrimary,
                Latitude = Latitude,
                Longitude = Longitude,
                Postal = Postal,
                StateCounty = StateCounty,
                Street = Street,
                Street2 = Street2,
                Street3 = Street3,
                SameAsType = SameAsType
            };

        public void FromAddressJSON(AddressJSON addressJSON)
        {
            // The stored integer is cast straight to the enum.
            var countryType = (CountryType) addressJSON.CountryType;
            var addressDoc = new AddressDoc
            {
                Country = countryType
            };

            // Init must run before the setters below because they write into AddressDoc and the
            // postal model. A None country is replaced here by the default country.
            Init(addressDoc);
            // The JSON holds the translated type, and the setter maps it back to English only when
            // it matches the current language's strings; otherwise the text is stored as given.
            AddressType = addressJSON.AddressType;
            City = addressJSON.City;
            IsPrimary = addressJSON.IsPrimary;
            Latitude = addressJSON.Latitude;
            Longitude = addressJSON.Longitude;
            Postal = addressJSON.Postal;
            // This goes through the internal setter, so the state or county from the JSON is
            // stored without validation.
            SetStateCountyInternal(addressJSON.StateCounty);
            Street = addressJSON.Street;
            Street2 = addressJSON.Street2;
            Street3 = addressJSON.Street3;
            SameAsType = addressJSON.SameAsType;
        }

        public string ToJsonString() => JsonConvert.SerializeObject(CreateAddressJSON());

        public AddressModel(AddressDoc addressDoc)
        {
            Init(addressDoc);
        }

        private void Init(AddressDoc addressDoc)
        {
            // The document must be assigned before SetCountryType, which reads and fills its
            // country.
            AddressDoc = addressDoc;
            // This must run before the country model is built below, so the model gets the default
            // country and not None.
            SetCountryType();

            // Initial settings
            ZipEnabled = true;
            IsAddressModifiable = true;

            // A new country model is built for each document, dropping any earlier one.
            _countryModel = new CountryModel(AddressDoc.Country);

            if (RegionUtil.IsGlobal)
            {
                // Global addresses always use the UK format, whatever their country.
                AddressDoc.Format = AddressFormats.UnitedKingdom; // Force all global addresses to the UnitedKingdom address format
            }

            // Setup state/county
            IsStateVisible = MobileFeatureFlags.StateFieldIsVisible(_countryModel.Country);

            // Setup post code
            _postalModel = new PostalCodeModel();
            // The mask is set whether or not the postal field is visible.
            _postalModel.SetUpPostalCodeMask(_countryModel.Country);
            IsPostalVisible = MobileFeatureFlags.PostalFieldIsVisible(_countryModel.Country);
            if (IsPostalVisible)
            {
                // The postal model gets the document's unformatted postal, and the document's own
                // value is left unchanged.
                _postalModel.Postal = AddressDoc.PostalUnformatted();
            }

            if (string.IsNullOrEmpty(AddressDoc.Type))
            {
                // An address without a type becomes a property address, so AddressType and
                // CanAddMeasurementRequest have a value to work with.
                AddressDoc.Type = "Property";
            }
        }

        /// <summary>
        /// Sets up a default country type when none is set.
        /// </summary>
        private void SetCountryType()
        {
            if (AddressDoc.Country == CountryType.None)
            {
                // The default country is the best match for the user's current country code and
                // culture in preferences.
                var defaultCountryType = RegionUtil.GetBestMatchCountryType(_preferences.CurrentCountryCode, _preferences.CultureCode);
                AddressDoc.Country = defaultCountryType;
            }
        }

        /// <summary>
        /// A None country makes Init choose the default country from preferences.
        /// </summary>
        public AddressModel()
            : this(new AddressDoc { Country = CountryType.None })
        {
        }

        public AddressModel(CountryType countryType)
            : this(new AddressDoc { Country = countryType })
        {
        }

        /// <summary>
        /// Builds the model through Copy, so it gets a cloned document rather than sharing the
        /// source's one.
        /// </summary>
        public AddressModel(AddressModel model)
        {
            Copy(model);
        }

        public AddressModel(AddressJSON addressJsonObject)
        {
            FromAddressJSON(addressJsonObject);
        }

        public AddressModel(string jsonString)
        {
            // Builds from a JSON string in the shape that ToJsonString writes.
            var addressJson = JsonConvert.DeserializeObject<AddressJSON>(jsonString);
            FromAddressJSON(addressJson);
        }

        /// <summary>
        /// Unlike the instance methods, this static lookup does not sort and does not check field
        /// visibility.
        /// </summary>
        public static List<string> GetStateCountyAbbreviatedNames(CountryType countryType)
        {
            return State.GetCountryInfo(countryType)?.GetAbbreviatedStates();
        }

        public static List<string> GetStateCountyFullNames(CountryType countryType)
        {
            return State.GetCountryInfo(countryType)?.GetValues();
        }

        public override string ToString()
        {
            return ToString(false);
        }

        public string ToString(bool compact)
        {
            // Only the break before the country name changes in compact form; the other lines are
            // still joined with "\n".
            string eol = compact ? "    " : "\n";

            switch (CountryType)
            {
                case CountryType.USA:
                case CountryType.Canada:
                    {
                        // USA and Canada give the street lines, then "City, StateCounty Postal" on
                        // one line, then the full country name.
                        return $"{StreetDisplay}\n{City}, {StateCounty} {Postal}{eol}{CountryModel.GetFullCountryName(CountryType)}";
                    }
                case CountryType.Spain:
                case CountryType.Italy:
                case CountryType.Belgium:
                case CountryType.Germany:
                case CountryType.Norway:
                    {
                        // These five countries show no country line, so compact mode has no effect
                        // on them.
                        var postal = Postal;
                        string format = "{0}\n{1} {2}";

                        // A Belgian postal that does not start with 'B' gets a prefix: "1000"
                        // becomes "BE-1000". An empty postal is left alone, which also avoids
                        // indexing an empty string.
                        if (CountryType == CountryType.Belgium && !string.IsNullOrEmpty(postal) && postal[0] != 'B')
                        {
                            postal = "BE-" + postal;
                        }

                        // Germany works the same way with 'D': "10115" becomes "DE-10115".
                        if (CountryType == CountryType.Germany && !string.IsNullOrEmpty(postal) && postal[0] != 'D')
                        {
                            postal = "DE-" + postal;
                        }

                        return string.Format(format, StreetDisplay, postal, City);
                    }
                case CountryType.UK:
                    {
                        return $"{StreetDisplay}\n{City}\n{StateOrAbbreviatedCounty}{eol}{CountryModel.GetFullCountryName(CountryType)}";
                    }
                case CountryType.Japan:
                    {
                        return $"{StreetDisplay}\n{City}-{StateOrAbbreviatedCounty}\n{Postal}{eol}{CountryModel.GetFullCountryName(CountryType)}";
                    }
                case CountryType.Mexico:
                    {
                        return $"{StreetDisplay}\n{City} {StateOrAbbreviatedCounty} {Postal}{eol}{CountryModel.GetFullCountryName(CountryType)}";
                    }
                case CountryType.Denmark:
                    {
                        return $"{StreetDisplay}\n{City} {Postal}{eol}{CountryModel.GetFullCountryName(CountryType)}";
                    }
                case CountryType.France:
                    {
                        return $"{StreetDisplay}\n{City}\n{Postal} {StateOrAbbreviatedCounty}{eol}{CountryModel.GetFullCountryName(CountryType)}";
                    }
            }
            // Any country without a case here, including None, produces an empty string.
            return string.Empty;
        }
    }
}
