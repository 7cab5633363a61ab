/*
 * Drives a registration dialog bound to a RegistrationModel, with most properties reading and
 * writing the model and raising a change notification so the bound view refreshes. Initialized
 * runs its body once: it reads the stored registration info, chooses international or North
 * American address and phone formats from the core state, fills the fields through LoadData and
 * adds OK and Cancel buttons. Assigning a recognised country resets the state, postal code, masks
 * and state or county lists, and UpdateAddressControl shows or hides fields to suit the format. On
 * OK, CloseWindow validates the form in a fixed order, reports only the first failure through
 * ShowMessage and Focus, and otherwise copies the fields back and writes the registration info.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Controls;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.XactNet.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Core.MP.XactNet.Presenter
{
    /// <summary>
    /// The view must subscribe to ShowMessage and Focus before Initialized runs or the dialog is
    /// closed with OK, because both events are invoked without a subscriber check.
    /// </summary>
    public class RegistrationPresenter : PresenterDialog<RegistrationModel>
    {
        /// <summary>
        /// Set at the end of Initialized so that later calls return at once instead of re-reading
        /// data and adding the buttons a second time.
        /// </summary>
        private bool _initialized;

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public RegistrationPresenter([NotNull] RegistrationModel model)
            : base(model)
        {
            // Created in the constructor so ButtonList already exists when Initialized adds the OK
            // and Cancel buttons to it.
            ButtonList = new ButtonListModel();
        }

        /// <summary>
        /// Queried by ZipSkippedInputPositions for the flag passed to postal-code validation; with
        /// no subscriber the flag is false.
        /// </summary>
        public event Func<bool> ZipSkipInputPos;

        /// <summary>
        /// Shows a validation or address-rule message to the user.
        /// </summary>
        public event Action<string> ShowMessage;

        /// <summary>
        /// Asks the view to move input focus to a field, for example the first one that failed
        /// validation.
        /// </summary>
        public event Action<RegistrationField> Focus;

        #region Methods
        /// <summary>
        /// Order matters here. The registration info must be read before LoadData copies it, and
        /// both formats must be set before UpdateAddressControl and LoadData, which branch on them.
        /// </summary>
        public override void Initialized()
        {
            if (_initialized)
            {
                return;
            }
            
            RegInfo.Read(CoreState);

            if (CoreState.IsAvailable(AvailableEnum.InternationalPostal))
            {
                AddressFormat = AddressFormats.International;
            }

            if (CoreState.IsAvailable(AvailableEnum.InternationalPhone))
            {
                PhoneFormat = PhoneFormats.FreeForm;
            }

            XactDoc productRegData;
            // The price list catalog is optional; when global data holds none, PlCatDoc is left
            // untouched.
            CoreState.CoreTables.GlobalData.Get(GlobalDataType.PriceListCatalog, out productRegData);

            if (productRegData != null)
            {
                PlCatDoc.CloneReferenceFrom(productRegData);
            }

            UpdateAddressControl();
            LoadData();

            ButtonList.ListOrientation = Orientation.Horizontal;
            ButtonList.ButtonList.Add(new ButtonController(true, RS.OK, OKClick));
            ButtonList.ButtonList.Add(new ButtonController(true, RS.CANCEL, CancelClick));
            _initialized = true;
        }

        [NotNull]
        internal ICoreState CoreState
        {
            get
            {
                return _model.CoreState;
            }
        }

        [NotNull]
        internal RegistrationInfo RegInfo
        {
            get
            {
                return _model.RegInfo;
            }
        }

        /// <summary>
        /// Receives the final XactNet address when the form closes with OK; unlike the field
        /// setters below, its setter raises no change notification.
        /// </summary>
        [NotNull]
        public string Address
        {
            get
            {
                return _model.Address;
            }

            [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
            [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
            [NotNull]
            set
            {
                _model.Address = value;
            }
        }

        [NotNull]
        public string UserID
        {
            get
            {
                return _model.UserID;
            }
        }

        /// <summary>
        /// Set to International by Initialized when the core state offers international postal
        /// support; most helpers branch on this value to pick the layout, masks and validation
        /// rules.
        /// </summary>
        public AddressFormats AddressFormat
        {
            get
            {
                return _model.AddressFormat;
            }

            set
            {
                _model.AddressFormat = value;
            }
        }

        /// <summary>
        /// Switched to FreeForm by Initialized when international phone support is available;
        /// LoadData and FormValidation use it to decide how phone and fax numbers are cut and
        /// checked.
        /// </summary>
        public PhoneFormats PhoneFormat
        {
            get
            {
                return _model.PhoneFormat;
            }

            set
            {
                _model.PhoneFormat = value;
            }
        }

        [NotNull]
        public PLCatalogDoc PlCatDoc
        {
            get
            {
                return _model.PlCatDoc;
            }
        }

        /// <summary>
        /// Like the other field setters, this one stores into the model first and then raises a
        /// notification named after the property, so the view rebinds to the stored value.
        /// </summary>
        [NotNull]
        public string CompanyName
        {
            get
            {
                return _model.CompanyName;
            }

            [NotNull]
            set
            {
                _model.CompanyName = value;
                OnChange("CompanyName");
            }
        }

        [NotNull]
        public string Address1
        {
            get
            {
                return _model.Address1;
            }

            [NotNull]
            set
            {
                _model.Address1 = value;
                OnChange("Address1");
            }
        }

        [NotNull]
        public string Address2
        {
            get
            {
                return _model.Address2;
            }

            [NotNull]
            set
            {
                _model.Address2 = value;
                OnChange("Address2");
            }
        }

        [NotNull]
        public string Address3
        {
            get
            {
                return _model.Address3;
            }

            [NotNull]
            set
            {
                _model.Address3 = value;
                OnChange("Address3");
            }
        }

        [NotNull]
        public string City
        {
            get
            {
                return _model.City;
            }

            [NotNull]
            set
            {
                _model.City = value;
                OnChange("City");
            }
        }

        
        [NotNull]
        public string State
        {
            // Never returns null, so FormValidation and the trim during closing can use the value
            // directly.
            get
            {
				return _model.State ?? "";
            }

            [NotNull]
            set
            {
                // A non-empty abbreviation may change the country. The guess uses the USACAN
                // product type for the North American format and Global otherwise, and only a
                // known country that differs from the current one reassigns Country. That
                // reassignment re-enters this setter through CountryChanged and SetupStateField,
                // so the typed value is stored afterwards and replaces the first list entry that
                // SetupStateField chose, provided it validates against the new country.
                string stateString = value;
                if (!string.IsNullOrEmpty(stateString))
                {
                    var productType = AddressFormat == AddressFormats.NorthAmerica
                                          ? CountryProductType.USACAN
                                          : CountryProductType.Global;

                    CountryType countryType = Core.Data.Country.GetFromName(Country);
                    var correctCountry = Core.Data.State.GuessCountryFromStateAbbrev(
                        productType, countryType, stateString);

                    if (correctCountry != CountryType.UNKNOWN && countryType != correctCountry)
                    {
                        Country = Core.Data.Country.GetName(correctCountry);
                    }
                }

                // An abbreviation rejected by ValidateState is dropped and the previous state
                // kept; the notification still fires so the view shows the stored value again.
                if (ValidateState(stateString))
                {
                    _model.State = value;
                }

                OnChange("State");
            }
        }
        
        /// <summary>
        /// SetupStateField changes this list in place, which raises nothing by itself, so that
        /// method sends the notification explicitly.
        /// </summary>
        [NotNull]
        public List<string> StateList
        {
            get
            {
                return _model.StateList;
            }

            [NotNull]
            set
            {
                _model.StateList = value;
                OnChange("StateList");
            }
        }
        
        [NotNull]
        public string Zip
        {
            get
            {
				return _model.Zip ?? string.Empty;
            }

            [NotNull]
            set
            {
                _model.Zip = value;
                OnChange("Zip");
            }
        }

        [NotNull]
        public string County
        {
            get
            {
                return _model.County;
            }

            [NotNull]
            set
            {
                _model.County = value;
                OnChange("County");
            }
        }

        [NotNull]
        public List<string> CountyList
        {
            get
            {
                return _model.CountyList;
            }

            [NotNull]
            set
            {
                _model.CountyList = value;
                OnChange("CountyList");
            }
        }

        /// <summary>
        /// Any text is stored, but only a name that maps to a known country runs CountryChanged and
        /// the layout update; an unknown name leaves masks, lists and field visibility unchanged.
        /// </summary>
        [NotNull]
        public string Country
        {
            get
            {
                return _model.Country;
            }

            [NotNull]
            set
            {
                _model.Country = value;

                if (Core.Data.Country.GetFromName(value) != CountryType.UNKNOWN)
                {
                    CountryChanged(GetCountryCode());
                    UpdateAddressControl();
                }

                OnChange("Country");
            }
        }

        [NotNull]
        public List<string> CountryList
        {
            get
            {
                return _model.CountryList;
            }

            [NotNull]
            set
            {
                _model.CountryList = value;
                OnChange("CountryList");
            }
        }

        [NotNull]
        public string Phone
        {
            get
            {
				return _model.Phone ?? string.Empty;
            }

            set
            {
                _model.Phone = value;
                OnChange("Phone");
            }
        }

        [NotNull]
        public string PhoneExt
        {
            get
            {
				return _model.PhoneExt ?? string.Empty;
            }

            [NotNull]
            set
            {
                _model.PhoneExt = value;
                OnChange("PhoneExt");
            }
        }

        [NotNull]
        public string Fax
        {
            get
            {
				return _model.Fax ?? string.Empty;
            }

            [NotNull]
            set
            {
                _model.Fax = value;
                OnChange("Fax");
            }
        }

        /// <summary>
        /// Null becomes empty. A value containing a space is not stored, and the previous email is
        /// kept, but the notification still fires so the view reverts to the stored text.
        /// </summary>
        [NotNull]
        public string Email
        {
            get
            {
                return _model.Email;
            }

            [CanBeNull]
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                if (value.IndexOf(' ') < 0)
                {
                    _model.Email = value;
                }

                OnChange("Email");
            }
        }

        /// <summary>
        /// Follows the same null and space rules as Email, so the two fields can only differ in
        /// ways FormValidation then reports.
        /// </summary>
        [NotNull]
        public string EmailConfirm
        {
            get
            {
                return _model.EmailConfirm;
            }

            [CanBeNull]
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                if (value.IndexOf(' ') < 0)
                {
                    _model.EmailConfirm = value;
                }

                OnChange("EmailConfirm");
            }
        }

        [NotNull]
        public string Contact
        {
            get
            {
                return _model.Contact;
            }

            [NotNull]
            set
            {
                _model.Contact = value;
                OnChange("Contact");
            }
        }

        [NotNull]
        public string XactNet
        {
            get
            {
                return _model.XactNet;
            }

            [NotNull]
            set
            {
                _model.XactNet = value;
                OnChange("XactNet");
            }
        }

        /// <summary>
        /// Built from MaxLengthOfXactAddress, so with the limit of 31 it yields "31C" and stays in
        /// step with the length check in ValidateAddress.
        /// </summary>
        [NotNull]
        public string XactNetMask
        {
            get
            {
                return MaxLengthOfXactAddress.ToString(CultureInfo.InvariantCulture) + "C";
            }
        }

        [NotNull]
        public string UserName
        {
            get
            {
                return _model.UserName;
            }

            [NotNull]
            set
            {
                _model.UserName = value;
                OnChange("UserName");
            }
        }

        [NotNull]
        public ButtonListModel ButtonList
        {
            get
            {
                return _model.ButtonList;
            }

            [NotNull]
            set
            {
                _model.ButtonList = value;
                OnChange("ButtonList");
            }
        }

        /// <summary>
        /// Set from resource strings by UpdateAddressControl and NLAddressFormat to suit the
        /// selected layout.
        /// </summary>
        [NotNull]
        public string CityStateZipLabel
        {
            get
            {
                return _cityStateZipLabel;
            }

            [NotNull]
            set
            {
                _cityStateZipLabel = value;
                OnChange("CityStateZipLabel");
            }
        }

		[NotNull]
        public MaskType PhoneMaskType
        {
            get
            {
                return _phoneMaskType;
            }
			[NotNull]
            set
            {
                _phoneMaskType = value;
                OnChange("PhoneMaskType");
            }
        }

        /// <summary>
        /// The zip, phone and fax mask types are chosen for each country by CountryChanged.
        /// </summary>
        public MaskType ZipMaskType
        {
            get
            {
                return _zipMaskType;
            }

            set
            {
                _zipMaskType = value;
                OnChange("ZipMaskType");
            }
        }

        public MaskType FaxMaskType
        {
            get
            {
                return _faxMaskType;
            }

            set
            {
                _faxMaskType = value;
                OnChange("FaxMaskType");
            }
        }

        /// <summary>
        /// LoadData clears this after a first registration so the company name can no longer be
        /// edited, and sets it for a first registration.
        /// </summary>
        public bool CompanyNameEnabled
        {
            get
            {
                return _companyNameEnabled;
            }

            set
            {
                _companyNameEnabled = value;
                OnChange("CompanyNameEnabled");
            }
        }

        /// <summary>
        /// This flag and the visibility flags that follow are driven by UpdateAddressControl and
        /// NLAddressFormat.
        /// </summary>
        public bool StateVisible
        {
            get
            {
                return _stateVisible;
            }

            set
            {
                _stateVisible = value;
                OnChange("StateVisible");
            }
        }

        public bool Address2Visible
        {
            get
            {
                return _address2Visible;
            }

            set
            {
                _address2Visible = value;
                OnChange("Address2Visible");
            }
        }

        public bool Address3Visible
        {
            get
            {
                return _address3Visible;
            }

            set
            {
                _address3Visible = value;
                OnChange("Address3Visible");
            }
        }

        public bool CountyVisible
        {
            get
            {
                return _countyVisible;
            }

            set
            {
                _countyVisible = value;
                OnChange("CountyVisible");
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// In the international format the state is cleared and hidden; the Netherlands gets the NL
        /// layout, and any other country shows the third address line and the county with the city,
        /// county and postcode label. In the North American format the state is shown and the extra
        /// address lines and the county are hidden.
        /// </summary>
        internal void UpdateAddressControl()
        {
            if (AddressFormat == AddressFormats.International)
            {
                // Clearing through the State setter always succeeds here, because ValidateState
                // accepts any value in the international format.
                State = string.Empty;
                StateVisible = false;
                if (GetCountryCode() == CountryType.NETHERLANDS)
                {
                   NLAddressFormat();
                }
	            else
                {
                    Address3Visible = true;
                    CountyVisible = true;
                    CityStateZipLabel = RS.CITY_CNTY_PC;
                }
            }
            else
            {
                StateVisible = true;
                Address2Visible = false;
                Address3Visible = false;
                CountyVisible = false;
                CountyVisible = false;
            }
        }

        /// <summary>
        /// Hides the third address line and the county and switches to the zip-then-city label;
        /// called from UpdateAddressControl and directly from LoadData.
        /// </summary>
        internal void NLAddressFormat()
        {
            Address3Visible = false;
            CountyVisible = false;
            CityStateZipLabel = RS.ZIP_CITY;
        }

        private void LoadData()
        {
            // The stored country code is forced into the range the format offers. International
            // falls back to UK when the code is USA, Canada or unknown, and North American falls
            // back to USA for anything other than USA or Canada. For example, a stored Canadian
            // code under the international format loads as UK.
            CountryType country = CountryCode.GetFromCode(RegInfo.Country);
            if (AddressFormat == AddressFormats.International)
            {

                if ((country == CountryType.USA || country == CountryType.CANADA || country == CountryType.UNKNOWN))
                {
                    country = CountryType.UK;
                }
            }
            else if ((country != CountryType.USA && country != CountryType.CANADA) || country == CountryType.UNKNOWN)
            {
                country = CountryType.USA;
            }
            // Filling the combo box assigns Country, which runs CountryChanged and
            // UpdateAddressControl, so masks, lists and visibility are in place before the fields
            // below are filled.
            LoadCountryComboBox(country);

            // Default focus; it moves to Address1 further down when the company name is locked.
            Focus(RegistrationField.CompanyName);
            CountryInfo countryInfo = Core.Data.State.GetCountryInfo(country);

            if (AddressFormat == AddressFormats.NorthAmerica || AddressFormat == AddressFormats.International)
            {
                // A stored county is restored only if the country info knows that value, and a
                // stored state only if it is a key in that info; otherwise the field keeps what
                // CountryChanged left in it.
                if (AddressFormat == AddressFormats.International && countryInfo.HasValue(RegInfo.County.Trim())) 
				{
                    County = RegInfo.County;
                }
                else if (AddressFormat == AddressFormats.NorthAmerica && countryInfo.ContainsKey(RegInfo.State.TrimEnd()))
                {
                    // Goes through the State setter, so the value is validated against the
                    // selected country and may itself change Country.
                    State = RegInfo.State.Trim();
                }

                if (AddressFormat == AddressFormats.International)
                {
                    Address2 = RegInfo.Address2.Trim();
                    // The Netherlands keeps the NL layout; any other country re-runs
                    // UpdateAddressControl before its third address line is filled.
                    if (countryInfo.CountryType == CountryType.NETHERLANDS)
                    {
                        NLAddressFormat();
                    }
                    else
                    {
                        UpdateAddressControl();
                        Address3 = RegInfo.Address3.Trim();                        
                    }
                    County = RegInfo.County;
				}

                Address1 = RegInfo.Address1.Trim();
                City = RegInfo.City.Trim();
                // North American zips are only trimmed; other postal codes go through the global
                // formatter as stored.
                Zip = AddressFormat == AddressFormats.NorthAmerica
                      ? RegInfo.Zip.Trim()
                      : ZipCodeFormatting.FormatGlobalPostalCode(RegInfo.Zip);
                CompanyName = RegInfo.CompanyName.Trim();
                if (PhoneFormat == PhoneFormats.NorthAmerica)
                {
                    // North American numbers keep only their first ten characters. PadRight makes
                    // Substring safe for short values and Trim removes the padding: "555123"
                    // becomes "555123    " and then "555123", while a twelve-character value loses
                    // its last two characters.
                    Phone = RegInfo.Phone.PadRight(10).Substring(0, 10).Trim();
                    Fax = RegInfo.Fax.PadRight(10).Substring(0, 10).Trim();
                }
                else
                {
                    Phone = RegInfo.Phone.Trim();
                    Fax = RegInfo.Fax.Trim();
                }

                PhoneExt = RegInfo.Ext.Trim();
                Contact = RegInfo.Contact.Trim();
                // An XactNet address already on the model takes priority over the stored company
                // address.
                XactNet = string.IsNullOrEmpty(_model.XactNet) ? RegInfo.CompanyAddress.Trim() : _model.XactNet;
                UserName = RegInfo.UserName.Trim();
                Email = RegInfo.Email.Trim();

                // After the first registration the company name is locked and focus starts at
                // Address1 instead.
                if (!RegInfo.IsFirstRegistration)
                {
                    CompanyNameEnabled = false;
                    Focus(RegistrationField.Address1);
                }
                else
                {
                    CompanyNameEnabled = true;
                }
            }
        }

        /// <summary>
        /// Replaces the county list contents in place with the country's values in sorted order,
        /// then sends the notification that the in-place change does not raise.
        /// </summary>
        private void SetupCountyField([NotNull]CountryInfo ci)
        {
            CountyList.Clear();
            List<string> list = ci.GetValues();

            list.Sort();
            CountyList.AddRange(list.ToArray());

            OnChange("CountyList");
        }
        
        /// <summary>
        /// Every path clears the state and zip. USA and Canada get their own zip masks and the
        /// standard phone mask and then fill the state list. The Netherlands changes only the zip
        /// mask and fills the county list, leaving the phone and fax masks as they were. Any other
        /// country gets the UK zip mask, free-form phone masks and the county list. Only the USA
        /// and Canada paths reach SetupStateField.
        /// </summary>
        private void CountryChanged(CountryType countryType)
        {
            State = string.Empty;
            if (countryType == CountryType.USA)
            {
                ZipMaskType = MaskType.ZipCode9;
                PhoneMaskType = MaskType.PhoneNumber;
                FaxMaskType = MaskType.PhoneNumber;
                Zip = string.Empty;
            }
            else if (countryType == CountryType.CANADA)
            {
                ZipMaskType = MaskType.ZipCodeCanadian;
                PhoneMaskType = MaskType.PhoneNumber;
                FaxMaskType = MaskType.PhoneNumber;
                Zip = string.Empty;
            }
            else if (countryType == CountryType.NETHERLANDS)
            {
                ZipMaskType = MaskType.ZipCodeNetherlands;
                Zip = string.Empty;
                SetupCountyField(Core.Data.State.GetCountryInfo(countryType));
                return;
            }
            else
            {
                ZipMaskType = MaskType.ZipCodeUnitedKingdom;
                PhoneMaskType = MaskType.PhoneNumberFreeForm;
                FaxMaskType = MaskType.PhoneNumberFreeForm;
                Zip = string.Empty;
                SetupCountyField(Core.Data.State.GetCountryInfo (countryType));
                return;
            }

            SetupStateField(countryType);
        }

        /// <summary>
        /// Rebuilds the state list from the country's abbreviations and preselects the first one; a
        /// country with no info gets an empty list and an empty state.
        /// </summary>
        private void SetupStateField(CountryType countryType)
        {
            CountryInfo countryInfo = Core.Data.State.GetCountryInfo(countryType);

            StateList.Clear();
            if (countryInfo != null)
            {
                foreach (StateInfo si in countryInfo.Values)
                {
                    StateList.Add(si.Abbreviation);
                }
                // Requires countryInfo.Values to hold at least one entry; an empty list makes
                // StateList[0] throw ArgumentOutOfRangeException.
                State = StateList[0];
            }
            else
            {
                State = "";
                StateList.Clear();
            }

            OnChange("StateList");
            OnChange("State");
        }

        /// <summary>
        /// Offers UK, Germany and the Netherlands when international postal support is available,
        /// and USA and Canada otherwise, then selects the given country by name, which runs the
        /// Country setter's side effects before the explicit notifications.
        /// </summary>
        private void LoadCountryComboBox(CountryType country)
        {
            CountryList.Clear();
            if (CoreState.IsAvailable(AvailableEnum.InternationalPostal))
            {
                CountryList.Add(Core.Data.Country.GetName(CountryType.UK));
                CountryList.Add(Core.Data.Country.GetName(CountryType.GERMANY));
                CountryList.Add(Core.Data.Country.GetName(CountryType.NETHERLANDS));
                
                Country = Core.Data.Country.GetName(country);
            }
            else
            {
                CountryList.Add(Core.Data.Country.GetName(CountryType.USA));
                CountryList.Add(Core.Data.Country.GetName(CountryType.CANADA));

                Country = Core.Data.Country.GetName(country);
            }

            OnChange("CountryList");
            OnChange("Country");
        }

        /// <summary>
        /// The international format accepts any value. Otherwise an empty value passes, which lets
        /// CountryChanged clear the state, and a non-empty one must belong to the currently
        /// selected country.
        /// </summary>
        private bool ValidateState([CanBeNull] string state)
        {
            if (AddressFormat == AddressFormats.International)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(state))
            {
                if (!Core.Data.State.IsStateInCountry(GetCountryCode(), state))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks run in order, and the first failure shows its message and returns false: a
        /// forbidden character (at sign, bar, apostrophe, semicolon or space), no alphabetic
        /// character, one of the two reserved names, then a length over 31. Empty input passes here
        /// because FormValidation has already rejected it.
        /// </summary>
        private bool ValidateAddress([CanBeNull] string xNetAddress)
        {
            if (!string.IsNullOrEmpty(xNetAddress))
            {
                if (xNetAddress.IndexOfAny(new[]{'@', '|', '\'', ';', ' '}) != -1)
                {
                    ShowMessage(RS.CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES);
                    return false;
                }

                if (SysString.FindFirstAlpha(xNetAddress) == -1)
                {
                    ShowMessage(RS.XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER);
                    return false;
                }

                //Guard against reserved domains
                if (xNetAddress == "XACTNET.HOME" || xNetAddress == "FENDANEX.HOME")
                {
                    ShowMessage(RS.THE_XACTNET_ADDRESSES_XACTNETDOTHOME_AND_FENDANEXDOTHOME_ARE_RESERVED);
                    return false;
                }

                if (xNetAddress.Length > MaxLengthOfXactAddress)
                {
                    ShowMessage(RS.XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS(MaxLengthOfXactAddress));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The order of checks decides which message the user sees and where focus lands, since
        /// only the first failing check reports.
        /// </summary>
        private bool FormValidation()
        {
            if (string.IsNullOrEmpty(CompanyName))
            {
                ShowMessage(RS.THE_COMPANY_NAME_FIELD_CANNOT_BE_BLANK);
                Focus(RegistrationField.CompanyName);
                return false;
            }

            if (string.IsNullOrEmpty(Address1))
            {
                ShowMessage(RS.THE_ADDRESS_FIELD_CANNOT_BE_BLANK);
                Focus(RegistrationField.Address1);
                return false;
            }

            if (!PhoneFormatting.ValidatePhone(PhoneFormat, Phone))
            {
                ShowMessage(RS.CONTACT_INVALID_PH_NUM);
                Focus(RegistrationField.Phone);
                return false;
            }

			if (!PhoneFormatting.ValidatePhone(PhoneFormat, Fax))
            {
                ShowMessage(RS.CONTACT_INVALID_PH_NUM);
                Focus(RegistrationField.Fax);
                return false;
            }

            if (string.IsNullOrEmpty(City))
            {
                ShowMessage(RS.THE_CITY_FIELD_CANNOT_BE_BLANK);
                Focus(RegistrationField.City);
                return false;
            }

            // The North American format requires a state; otherwise a county is required, except
            // for the Netherlands, whose layout hides the county field.
            if (AddressFormat == AddressFormats.NorthAmerica)
            {
                if (string.IsNullOrEmpty(State))
                {
                    ShowMessage(RS.THE_STATE_FIELD_CANNOT_BE_BLANK);
                    Focus(RegistrationField.State);
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(County) && (GetCountryCode() != CountryType.NETHERLANDS))
                {
                    ShowMessage(RS.THE_COUNTY_FIELD_CANNOT_BE_BLANK);
                    Focus(RegistrationField.County);
                    return false;
                }
            }

            if (ZipCodeFormatting.ZipCodeIsEmpty(Zip))
            {
                ShowMessage(RS.THE_ZIP_CODE_FIELD_CANNOT_BE_BLANK);
                Focus(RegistrationField.Zip);
                return false;
            }

            if (string.IsNullOrEmpty(Email))
            {
                ShowMessage(RS.THE_EMAIL_FIELD_CANNOT_BE_BLANK);
                Focus(RegistrationField.Email);
                return false;
            }

            // Any difference that the culture-sensitive String.CompareTo detects, including a
            // difference in case, counts as a mismatch.
            if (Email.CompareTo(EmailConfirm) != 0)
            {
                ShowMessage(RS.EMAIL_FIELDS_DONOT_MATCH);
                Focus(RegistrationField.EmailConfirm);
                return false;
            }

            if (string.IsNullOrEmpty(XactNet))
            {
                ShowMessage(RS.THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK);
                Focus(RegistrationField.VelmeRo);
                return false;
            }

            if (string.IsNullOrEmpty(UserName))
            {
                ShowMessage(RS.THE_USER_NAME_FIELD_CANNOT_BE_BLANK);
                Focus(RegistrationField.UserName);
                return false;
            }

            // Runs after the empty-zip check and receives the skipped-positions flag supplied by
            // the view.
            if (!ZipCodeFormatting.ValidatePostal(AddressFormat, GetCountryCode(), Zip, ZipSkippedInputPositions()))
            {
                ShowMessage(RS.POSTAL_CODE_INCOMPLETE);
                Focus(RegistrationField.Zip);
                return false;
            }

            //Force any lower cased letters to Upper to avoid having to combinedtolower for XactNet address , 
            //doing here to provide faster validation.
            XactNet = XactNet.ToUpperInvariant();
            // Because the address was upper-cased just above, the exact comparison with the
            // reserved names also catches lower-case input; for example, "xactnet.home" becomes
            // "XACTNET.HOME" and is rejected.
            if (!ValidateAddress(XactNet))
            {
                Focus(RegistrationField.VelmeRo);
                return false;
            }

            return true;
        }

		/// <summary>
		/// With several subscribers, invoking the multicast Func returns only the last subscriber's
		/// result.
		/// </summary>
		private bool ZipSkippedInputPositions()
		{
			if (ZipSkipInputPos != null)
			{
				return ZipSkipInputPos();
			}

			return false;
		}

        /// <summary>
        /// Cancel closes without validation or saving. OK validates first: on failure it returns
        /// false so CloseWindow keeps the dialog open, and otherwise it copies the trimmed fields
        /// into RegInfo and writes them through the core state.
        /// </summary>
        private bool RegistrationFormClosing()
        {
            if (DialogResult == true)
            {
                if (!FormValidation())
                {
                    return false;
                }
                RegInfo.CompanyName = CompanyName.Trim();
                RegInfo.Address1 = Address1.Trim();
                // The second and third address lines are saved only in the international format;
                // in the North American format RegInfo keeps the values it already held.
                if (AddressFormat == AddressFormats.International)
                {
                    RegInfo.Address2 = Address2.Trim();
                    RegInfo.Address3 = Address3.Trim();
                }
                RegInfo.City = City.Trim();
                RegInfo.State = State.Trim();
                RegInfo.County = (County ?? string.Empty).Trim();
                // The country is saved as a code converted from the displayed name, not as the
                // name itself.
                RegInfo.Country = CountryCode.GetCode(Core.Data.Country.GetFromName(Country.Trim()));
                RegInfo.Zip = Zip.Trim();
                RegInfo.Phone = Phone.Trim();
                RegInfo.Ext = PhoneExt.Trim();
                RegInfo.Fax = Fax.Trim();
                RegInfo.Contact = Contact.Trim();
                RegInfo.CompanyAddress = XactNet.Trim();
                RegInfo.UserName = UserName.Trim();
                RegInfo.Email = Email.Trim();
                Address = RegInfo.CompanyAddress.Trim();

                RegInfo.Write(CoreState);
            }

            return true;
        }

        /// <summary>
        /// Derived from the displayed name on every call rather than cached, so it always follows
        /// the latest Country assignment.
        /// </summary>
        private CountryType GetCountryCode()
        {
            CountryType country = Core.Data.Country.GetFromName(Country);
            return country;
        }

        #endregion

        #region Button Handlers

        /// <summary>
        /// Upper bound on XactNet address length, used by ValidateAddress and by XactNetMask.
        /// </summary>
        private const int MaxLengthOfXactAddress = 31;

        /// <summary>
        /// DialogResult is set before closing so RegistrationFormClosing knows to validate and
        /// save.
        /// </summary>
        private void OKClick()
        {
            DialogResult = true;
            CloseWindow();
        }

        /// <summary>
        /// A false result makes closing skip both validation and saving.
        /// </summary>
        private void CancelClick()
        {
            DialogResult = false;
            CloseWindow();
        }
        #endregion

        /// <summary>
        /// Closes only when RegistrationFormClosing allows it; after a failed validation the dialog
        /// stays open with DialogResult still true, so the next OK validates again.
        /// </summary>
        public override void CloseWindow()
        {
            if (RegistrationFormClosing())
            {
                base.CloseWindow();
            }
        }


        #region private members

        /// <summary>
        /// Backing fields for view-only presenter state that is not kept on the model.
        /// </summary>
        [NotNull]
        private string _cityStateZipLabel;
        [NotNull]
        private MaskType _phoneMaskType;
        private MaskType _zipMaskType;
        private MaskType _faxMaskType;
        private bool _companyNameEnabled;
        private bool _stateVisible;
        private bool _address2Visible;
        private bool _address3Visible;
        private bool _countyVisible;

        #endregion
    }
}
