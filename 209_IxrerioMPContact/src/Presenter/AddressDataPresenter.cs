/*
 * Exposes an AddressModel to an address-entry view. Most properties forward to the model and raise
 * a change notification. A country change also notifies the format, state, post code and mask
 * properties and clears the zip. SingleAddressMode drives UpdateAddressControl, which shows or
 * hides the street, post code and addresses tab together. State, county and extra street lines
 * depend on whether Format is US. The selected country and post code are kept as indexes into the
 * model's collections and found by a linear search.
 */
using System;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.Contact.Model;
using Core.Data;

namespace Ixrerio.MP.Contact.Presenter
{
    public class AddressDataPresenter : Presenter<AddressModel>
    {
        /// <summary>
        /// These index into GetCountryCollection and GetCountyPostCollection. Both start at 0, so
        /// the first entry is selected until a value is set.
        /// </summary>
        int selectedCountryIndex = 0;
        int selectedPostCodeIndex = 0;

        public ICommand StatePickCommand { get; set; }
        public ICommand SameAsCommand { get; set; }

        public AddressDataPresenter(AddressModel address)
            : base(address)
        {
            SameAsCommand = new RelayCommand(SameAsClicked);
            StatePickCommand = new RelayCommand(OnStatePick);
            OnChange(string.Empty);

            // This runs after the all-properties notification, so the three visibility flags are
            // synced with SingleAddressMode at construction, each raising its own change.
            UpdateAddressControl();
        }

        public override void Initialized()
        { }

        public void SameAsClicked()
        {
        }

        public void OnStatePick()
        {
        }

        public string Type
        {
            get { return _model.Type; }
            set
            {
                _model.Type = value;
                OnChange("Type");
            }
        }

        public string StreetLine1
        {
            get { return _model.Street1; }
            set
            {
                _model.Street1 = value;
                OnChange("StreetLine1");
            }
        }

        public string StreetLine2
        {
            get { return _model.Street2; }
            set
            {
                _model.Street2 = value;
                OnChange("StreetLine2");
            }
        }

        public string StreetLine3
        {
            get { return _model.Street3; }
            set
            {
                _model.Street3 = value;
                OnChange("StreetLine3");
            }
        }

        public string City
        {
            get { return _model.City; }
            set
            {
                _model.City = value;
                OnChange("City");
            }
        }

        public string State
        {
            get { return _model.State; }
            set
            {
                _model.State = value;
                OnChange("State");
            }
        }

        public string Zip
        {
            get { return _model.Zip; }
            set
            {
                _model.Zip = value;
                OnChange("Zip");
            }
        }

        public string Country
        {
            get { return Core.Data.Country.GetName(_model.Country); }
            set
            {
                // The display name is turned into a CountryType. The block runs only on a real
                // change, so picking the same country again keeps the zip.
                CountryType countryType = Core.Data.Country.GetFromName(value);

                if (_model.Country != countryType)
                {
                    _model.Country = countryType;
                    // Each listed property is read from the model, so views bound to them are told
                    // to reread the format, state list, post code list and mask.
                    OnChange("Format");
                    OnChange("Country");
                    OnChange("StateCollection");
                    OnChange("CountyPostCollection");
                    OnChange("PostalMask");

                    // The zip is cleared after the new country is stored. It goes through the Zip
                    // setter, which raises its own notification.
                    Zip = string.Empty;
                }
            }
        }

        public AddressFormats Format
        {
            get { return _model.Format; }
            set
            {
                _model.Format = value;
                OnChange("Format");
            }
        }

        public bool Primary
        {
            get { return _model.Primary; }
            set
            {
                _model.Primary = value;
                OnChange("Primary");
            }
        }

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
            set
            {
                _model.ReadOnly = value;
                OnChange("ReadOnly");
            }
        }

        public bool Disabled
        {
            get { return _model.Disabled; }
            set
            {
                _model.Disabled = value;
                OnChange("Disabled");
            }
        }

        public bool StreetVisible
        {
            get { return _model.StreetVisible; }
            set
            {
                // The model is written only on a change, so assigning the same value raises no
                // notification.
                if (StreetVisible != value)
                {
                    _model.StreetVisible = value;
                    OnChange("HideStreet");
                }
            }
        }

        public bool ShowStreet2
        {
            get { return _model.ShowStreet2; }
            set
            {
                _model.ShowStreet2 = value;
                OnChange("ShowStreet2");
            }
        }

        public bool SetEnabledProperty
        {
            get { return _model.SetEnabledProperty; }
            set
            {
                _model.SetEnabledProperty = value;
                OnChange("SetEnabledProperty");
            }
        }

        public bool NeedPrimaryCheck
        {
            get { return _model.NeedPrimaryCheck; }
            set
            {
                _model.NeedPrimaryCheck = value;
                OnChange("NeedPrimaryCheck");
            }
        }

        /// <summary>
        /// One Address mode, no Street, no Post Code, no Primary checkbox.
        /// </summary>
        public bool SingleAddressMode
        {
            get { return _model.SingleAddressMode; }
            set
            {
                if (_model.SingleAddressMode != value)
                {
                    _model.SingleAddressMode = value;
                    UpdateAddressControl();
                    // An empty name notifies all properties, which refreshes everything derived
                    // from SingleAddressMode, such as PrimaryVisible and the visibility flags just
                    // updated.
                    OnChange(string.Empty);
                }                
            }
        }

        public bool PostCodeVisible
        {
            get { return _model.PostCodeVisible; }
            set
            {
                if (PostCodeVisible != value)
                {
                    _model.PostCodeVisible = value;
                    OnChange("HidePostCode");
                }
            }
        }

        /// <summary>
        /// Addresses tab
        /// </summary>
        public bool AddressesVisible
        {
            get { return _model.AddressesVisible; }
            set
            {
                _model.AddressesVisible = value;
                OnChange("AddressesVisible");
            }
        }

        public string PostalMask
        {
            get
            {
                // Any country other than Canada and UK falls to the default branch and gets the US
                // mask.
                switch (_model.Country)
                {
                    default:
                    case CountryType.US:
                        return @"99999-####";
                    case CountryType.Canada:
                        return @"L#L #L#";
                    case CountryType.UK:
                        return @"aaaaaaaa";
                }
            }
        }

        public string SelectedCountry
        {
            get { return _model.GetCountryCollection()[selectedCountryIndex]; }
            set
            {
                if (value != null) {
                    // Example: in a collection of "US" and "Canada", the value "Canada" gives
                    // index 1. A value not in the list gives 2, the collection length.
                    selectedCountryIndex = GetCurrentIndex(_model.GetCountryCollection(), value);
                    OnChange("SelectedCountry"); }
            }
        }
        
        public string SelectedCountyPostCode
        {
            get { return _model.GetCountyPostCollection()[selectedPostCodeIndex]; }
            set
            {
                // Unlike SelectedCountry there is no null check; a null or unmatched value resets
                // the index to the first entry.
                string[] postCodes = _model.GetCountyPostCollection();
                int index = GetCurrentIndex(postCodes, value);
                selectedPostCodeIndex = index < postCodes.Length ? index : 0;
                    OnChange("SelectedCountyPostCode");              
            }
        }


        public string[] StateCollection
        {
            get { return _model.GetStateCollection(); }
        }

        public string[] AddressTypeCollection
        {
            get { return _model.AddressTypeCollection; }
        }

        public string[] CountyPostCollection
        {
            get { return _model.GetCountyPostCollection(); }
        }

        public string[] CountryCollection
        {
            get { return _model.GetCountryCollection(); }
        }

        public bool StateVisible
        {
            get { return IsUS; }
        }

        public bool CountyVisible
        {
            get { return !IsUS; }
        }

        public bool Street1Visible
        {
            get { return StreetVisible; }
        }

        public bool Street2Visible
        {
            get { return (!IsUS || ShowStreet2) && StreetVisible; }
        }

        public bool Street3Visible
        {
            // A third street line appears only for non-US formats, and only while the street is
            // visible.
            get { return !IsUS && StreetVisible; }
        }

        public bool PrimaryVisible
        {
            get { return !SingleAddressMode; }
        }

        private void UpdateAddressControl()
        {
            // StreetVisible and PostCodeVisible notify only when they change, while
            // AddressesVisible notifies on every assignment.
            StreetVisible = !SingleAddressMode;
            PostCodeVisible = !SingleAddressMode;
            AddressesVisible = !SingleAddressMode;
        }

        public bool IsUS
        {
            // US-ness comes from Format rather than Country, so the state, county and street-line
            // visibility follow the address format.
            get { return Format == AddressFormats.US; }
        }

        public CountryProductType CountryProductType
        {
            get
            {
                if (IsUS)
                {
                    return CountryProductType.US;
                }
                else
                {
                    return CountryProductType.NotUS;
                }
            }
        }

        static int GetCurrentIndex(string[] collection, string value)
        {
            int index = 0;
            for (; index < collection.Length; index++)
            {
                // The == comparison on strings is ordinal and case-sensitive. A null value matches
                // only a null entry.
                if (collection[index] == value) break;
            }

            // Returns collection.Length when no entry matches, so callers must handle an index one
            // past the end. An empty collection yields 0.
            return index;
        }
    }
}
