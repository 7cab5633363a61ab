/*
 * Presents one AddressDoc to an editing view, and writes every edit straight through to that
 * document while announcing it through PropertyChanged and AddressChanged. The constructor looks
 * up the country's state or county list in the supplied map, or infers the country from a bare
 * state abbreviation, and selects the matching entry. Validation stays dormant until MarkErrors
 * runs. After that, each validated setter checks its own field against the required-address rule,
 * sets or clears that field's errors, and raises UpdateViolationStatus. The postal code is kept
 * here as the entered text, while the document stores an unformatted form of it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.MP.Contact.ViewModel
{
    /// <summary>
    /// Wraps an AddressDoc doc.
    /// </summary>
    public class AddressItem : DataErrorInfoBase, IAddressItem, INotifyPropertyChanged, IInspectionViolation
    {
        #region Public Members

        #region Events

        /// <summary>
        /// Indicates that a setter detected a violation.
        /// </summary>
        public event Action UpdateViolationStatus;

        /// <summary>
        /// The event that is raised when any information in the component used to display this address changes.
        /// </summary>
        public event Action<IAddressItem> AddressChanged;

        #endregion // Events

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressItem"/> class.
        /// </summary>
        public AddressItem([NotNull] AddressDoc singleAddress,
            [NotNull] string displayAddressType,
            [NotNull] Dictionary<CountryType, string> countryToNameMap,
            [NotNull] Dictionary<CountryType, ObservableCollection<StateInfo>> countryToStatesMap)
            : this(singleAddress, displayAddressType, countryToNameMap, countryToStatesMap, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressItem"/> class.
        /// </summary>
        public AddressItem([NotNull] AddressDoc singleAddress,
            [NotNull] string displayAddressType,
            [NotNull] Dictionary<CountryType, string> countryToNameMap,
            [NotNull] Dictionary<CountryType, ObservableCollection<StateInfo>> countryToStatesMap,
            bool requireCompleteAddress)
        {
            _address = singleAddress;
            _countryToNameMap = countryToNameMap;
            _countryToStatesMap = countryToStatesMap;
            DisplayAddressType = displayAddressType;
            // A known country drives the state list directly; otherwise the country can only be
            // inferred from a state abbreviation in the second branch.
            if (_address.Country != CountryType.UNKNOWN)
            {
                _useCountyNotState = Core.Data.Country.CountryUsesCountiesNotStates(_address.Country);
                ObservableCollection<StateInfo> stateItems;
                // The list is taken from the map as is, so the empty entry that UpdateStateItems
                // inserts is not added at construction; Refresh adds it later.
                StateItems = _countryToStatesMap.TryGetValue(_address.Country, out stateItems) ? stateItems : null;
                InitializeAddressItems();
            }
            else if (!string.IsNullOrEmpty(_address.State))
            {
                // The country is unknown but a state abbreviation exists, so the first country
                // whose list holds that abbreviation is adopted; with no match, Country,
                // StateItems, State and the post code all stay unset.
                bool foundMatchedCountry = false;
                foreach (var item in _countryToStatesMap)
                {
                    ObservableCollection<StateInfo> stateItems = item.Value;
                    foreach (var state in stateItems.Where(state => state.Abbreviation == _address.State))
                    {
                        // Writes the inferred country back into the document, so the inference
                        // persists beyond this item.
                        _address.Country = item.Key;
                        StateItems = item.Value;
                        // _useCountyNotState is still false here, so the State setter compares
                        // against _address.State, finds the same abbreviation and leaves the
                        // document unchanged.
                        State = state;
                        // Val builds show the formatted postal code, other builds the unformatted
                        // one; InitializeAddressItems makes the same choice.
                        _tempPostCode = BuildType.Product == BuildProductEnum.Val ? _address.Postal : _address.PostalUnformatted;
                        foundMatchedCountry = true;
                        break;
                    }

                    if (foundMatchedCountry)
                    {
                        break;
                    }
                }
            }

            // This flag only matters once _doMarkErrors is set, so assigning it after the state
            // selection above does not skip any validation.
            _isAddressRequired = requireCompleteAddress;
            // The view can trigger the same post code check that the PostCode setter runs.
            RunPostCodeValidationCommand = new RelayCommand(RunPostCodeValidation);
        }

        #endregion // Constructor

        #region View Model Data Properties

        /// <summary>
        /// Gets the single address.
        /// </summary>
        internal AddressDoc AddressDoc
        {
            get { return _address; }
        }

        /// <summary>
        /// Gets the text representation of the address.
        /// </summary>
        public string AddressDisplayText
        {
            get { return _address.FullyFormatted(false); }
        }

        /// <summary>
        /// Gets the type (i.e. billing, shipping, etc.) of the address.
        /// </summary>
        public string AddressType
        {
            get { return _address.Type; }
        }


        /// <summary>
        /// Gets the type (i.e. billing, shipping, etc.) of the address.
        /// </summary>
        public string DisplayAddressType { get; private set; }

        /// <summary>
        /// The address' city.
        /// </summary>
        [CanBeNull]
        public string City
        {
            get { return _address.City; }
            set
            {
                // Assigning an unchanged value does nothing, so no errors are recomputed and no
                // events are raised.
                if (_address.City != value)
                {
                    _address.City = value;
                    // Before MarkErrors has run, any stale City error is cleared rather than set,
                    // so nothing is flagged while the user is still typing.
                    if (_doMarkErrors && !CityIsValid(value))
                    {
                        SetErrors("City", new[] { RS.ADDRESS_CITY_EMPTY_ERROR });
                    }
                    else
                    {
                        ClearErrors("City");
                    }

                    // Raised even when the error state is unchanged, so listeners must recompute
                    // rather than assume a change occurred.
                    SysAction.RunAction(UpdateViolationStatus);

                    OnAddressChanged();
                    OnChange("City");
                }
            }
        }

        /// <summary>
        /// Gets or sets the country for the address.
        /// </summary>
        public CountryType Country
        {
            get { return _address.Country; }
            set
            {
                // A null State forces the reset even when the country is the same, which lets a
                // re-selection rebuild StateItems.
                if (value != _address.Country || State == null)
                {
                    _address.Country = value;
                    OnChange("Country");
                    // This must run before State is reset because it recomputes
                    // _useCountyNotState, which decides whether the State setter writes County or
                    // State.
                    UpdateStateItems(value);
                    OnChange("StateItems");
                    // Raise State change after StateItems so the grid refreshes and shows right value
                    State = StateInfo.EmptyState;
                    OnAddressChanged();
                }
            }
        }

        /// <summary>
        /// Gets the items that are enumerated in the Country combobox.
        /// </summary>
        [CanBeNull]
        public IDictionary<CountryType, string> CountryItems
        {
            get { return _countryToNameMap; }
        }

        /// <summary>
        /// Address's latitude.
        /// </summary>
        public double Latitude
        {
            get
            {
                // if the address for this geocode is ever null as a precaution we should just send an empty string.
                double val;
                // A null coordinate is parsed as an empty string; the result is whatever
                // StringToDouble leaves in val.
                SysConvert.StringToDouble(_address.Latitude ?? string.Empty, out val);
                return val;
            }
            set
            {
                // The comparison is on the string form, so a double that converts to the stored
                // text causes no change notification.
                string strVal = SysConvert.DoubleToString(value);
                if (_address.Latitude != strVal)
                {
                    _address.Latitude = strVal;
                    OnChange("Latitude");
                }
            }
        }

        /// <summary>
        /// Address's longitude.
        /// </summary>
        public double Longitude
        {
            get
            {
                // if the address for this geocode is ever null as a precaution we should just send an empty string.
                double val;
                SysConvert.StringToDouble(_address.Longitude ?? string.Empty, out val);
                return val;
            }
            set
            {
                string strVal = SysConvert.DoubleToString(value);
                if (_address.Longitude != strVal)
                {
                    _address.Longitude = strVal;
                    OnChange("Longitude");
                }
            }
        }

        /// <summary>
        /// The coordinates the property measurement report was requested for, as the address document holds them.
        /// </summary>
        public double MsrRequestedLat
        {
            get { return _address.MsrRequestedLat; }
            set { _address.MsrRequestedLat = value; }
        }

        public double MsrRequestedLon
        {
            get { return _address.MsrRequestedLon; }
            set { _address.MsrRequestedLon = value; }
        }

        public bool HasMsrRequestedCoords
        {
            get { return _address.HasMsrRequestedCoords; }
            set { _address.HasMsrRequestedCoords = value; }
        }

        /// <summary>
        /// The address' postal code.
        /// </summary>
        [CanBeNull]
        public string PostCode
        {
            // Returns the text as entered, which can differ from the unformatted value stored in
            // the document.
            get { return _tempPostCode; }
            set
            {
                if (_tempPostCode != value)
                {
                    _tempPostCode = value;
                    RunPostCodeValidation();
                    // For example, a USA entry "12345-6789" is stored as "123456789"; the entered
                    // text is still kept in _tempPostCode.
                    string unformatted = GetUnformattedPostal(_tempPostCode);
                    // AddressChanged fires only when the stored unformatted value actually
                    // changes; validation above runs on every distinct entry.
                    if (_address.IsUnformattedPostalCodeDifferent(unformatted))
                    {
                        _address.PostalUnformatted = unformatted;
                        OnAddressChanged();
                    }
                }
            }
        }

        /// <summary>
        /// The address' state value.
        /// </summary>
        [CanBeNull]
        public StateInfo State
        {
            get { return _curStateInfo; }
            set
            {
                // Null is treated as an empty abbreviation for the comparison and for what is
                // written into the document.
                string stateVal = (value == null) ? string.Empty : value.Abbreviation;
                // With no current selection, any assignment proceeds, including null over null, so
                // the error and change events still run.
                if (_curStateInfo == null || stateVal != _curStateInfo.Abbreviation)
                {
                    // Depending on the country, the abbreviation goes into County or into State,
                    // and only the field that differs is written.
                    if (_useCountyNotState && stateVal != _address.County)
                    {
                        _address.County = stateVal;
                    }
                    else if (!_useCountyNotState && stateVal != _address.State)
                    {
                        _address.State = stateVal;
                    }

                    // Held separately from the document, because the document stores only the
                    // abbreviation string.
                    _curStateInfo = value;

                    // Only the county message or the state message is shown, chosen by the same
                    // flag that chose the document field.
                    if (_doMarkErrors && !StateIsValid(value))
                    {
                        SetErrors("State", new[] { _useCountyNotState ? RS.ADDRESS_COUNTY_EMPTY_ERROR : RS.ADDRESS_STATE_EMPTY_ERROR });
                    }
                    else
                    {
                        ClearErrors("State");
                    }

                    SysAction.RunAction(UpdateViolationStatus);

                    OnAddressChanged();
                    OnChange("State");
                }
            }
        }

        /// <summary>
        /// Simply returns list of state of the currently selected country
        /// </summary>
        [CanBeNull]
        public IList<StateInfo> StateItems { get; private set; }

        /// <summary>
        /// The address' street 1.
        /// </summary>
        [CanBeNull]
        public string Street1
        {
            get { return _address.Street; }
            set
            {
                if (_address.Street != value)
                {
                    _address.Street = value;
                    if (_doMarkErrors && !StreetIsValid(value))
                    {
                        SetErrors("Street1", new[] { RS.ADDRESS_STREET_EMPTY_ERROR });
                    }
                    else
                    {
                        ClearErrors("Street1");
                    }

                    SysAction.RunAction(UpdateViolationStatus);

                    OnAddressChanged();
                    OnChange("Street1");
                }
            }
        }

        /// <summary>
        /// The address' street 2.
        /// </summary>
        [CanBeNull]
        public string Street2
        {
            get { return _address.Street2; }
            set
            {
                if (_address.Street2 != value)
                {
                    _address.Street2 = value;
                    OnAddressChanged();
                    OnChange("Street2");
                }
            }
        }

        /// <summary>
        /// The address' street 3.
        /// </summary>
        [CanBeNull]
        public string Street3
        {
            get { return _address.Street3; }
            set
            {
                if (_address.Street3 != value)
                {
                    _address.Street3 = value;
                    OnAddressChanged();
                    OnChange("Street3");
                }
            }
        }

        /// <summary>
        /// The command that is called by the View when the ViewModel needs to perform PostCodeValidation
        /// </summary>
        [NotNull]
        public ICommand RunPostCodeValidationCommand { get; private set; }

        #endregion // View Model Data Properties

        #region Methods

        /// <summary>
        /// When the view says it's ready, we can request a complete run through errors.
        /// </summary>
        public void OnViewReady()
        {
            // Does nothing until MarkErrors has been called at least once, since only MarkErrors
            // sets _doMarkErrors.
            if (_doMarkErrors)
            {
                MarkErrors();
            }
        }

        internal void Refresh()
        {
            // Rebuilds the list, which may insert the empty entry, before InitializeAddressItems
            // matches the document's abbreviation against it.
            UpdateStateItems(Country);
            InitializeAddressItems();
            // An empty property name tells bindings that every property may have changed.
            OnChange(string.Empty);
        }

        internal bool MarkErrors()
        {
            // From here on, the City, State, Street1 and PostCode setters validate on each edit.
            _doMarkErrors = true;
            bool foundErrors = false;

            if (!StreetIsValid(Street1))
            {
                foundErrors = true;
                SetErrors("Street1", new[] { RS.ADDRESS_STREET_EMPTY_ERROR });
                OnChange("Street1");
            }

            if (!CityIsValid(City))
            {
                foundErrors = true;
                SetErrors("City", new[] { RS.ADDRESS_CITY_EMPTY_ERROR });
                OnChange("City");
            }

            if (!PostCodeIsValid(PostCode))
            {
                foundErrors = true;
                SetErrors("PostCode", new[] { string.IsNullOrWhiteSpace(PostCode) ? RS.ENTER_ZIPCODE : RS.INVALID_ZIPCODE});
                OnChange("PostCode");
            }

            bool hasStates = false;
            try
            {
                // A country that is missing from the map throws here, is caught, and is treated as
                // having no states. An empty placeholder entry is not counted, so a list with one
                // real state plus an empty one also counts as having none.
                hasStates = _countryToStatesMap[Country].Count(state => !string.IsNullOrEmpty(state.Abbreviation)) > 1;
            }
            catch (Exception)
            {
            }

            // Val builds never flag the state field here.
            if (BuildType.Product != BuildProductEnum.Val)
            {
                if (hasStates)
                {
                    var hackState = State;

                    // Flags either a selection that fails StateIsValid or a selected entry whose
                    // abbreviation is empty.
                    if (!StateIsValid(State) || (hackState != null && string.IsNullOrEmpty(hackState.Abbreviation)))
                    {
                        if (StateItems != null && StateItems.Count > 0)
                        {
                            foundErrors = true;
                            SetErrors("State", _useCountyNotState
                                                ? new[] { RS.ADDRESS_COUNTY_EMPTY_ERROR }
                                                : new[] { RS.ADDRESS_STATE_EMPTY_ERROR });
                            OnChange("State");
                        }
                    }
                }
            }

            // True if any field was flagged in this pass; fields that are valid are not cleared
            // here.
            return foundErrors;
        }

        private void UpdateStateItems(CountryType country)
        {
            // Recomputed for the new country, which changes which document field the State setter
            // writes.
            _useCountyNotState = Core.Data.Country.CountryUsesCountiesNotStates(country);
            ObservableCollection<StateInfo> stateItems;
            StateItems = _countryToStatesMap.TryGetValue(country, out stateItems) ? stateItems : null;
            if (StateItems != null)
            {
                // The empty entry is inserted into the collection taken from the shared map, and
                // only when none is present yet, so repeated calls do not stack extra entries. Any
                // other holder of that collection sees it too.
                if (StateItems.All(item => (item.Abbreviation != string.Empty)))
                {
                    StateItems.Insert(0, StateInfo.EmptyState);
                }
            }
        }

        #endregion // Methods

        #region Events

        #region PropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        protected void OnChange([NotNull] string propertyName)
        {
            // Copies the handler first so an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler temp = PropertyChanged;
            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion // PropertyChanged

        #endregion // Events

        #endregion // Public Members

        #region Data Members

        /// <summary>
        /// Indicates whether the current country uses counties instead of states.
        /// </summary>
        /// <remarks>
        /// Please note that in some cases in this class _address.State means state and _address.County means
        /// either State or County depending on the country.
        /// </remarks>
        protected bool _useCountyNotState;
        protected readonly AddressDoc _address;
        /// <summary>
        /// Set once at construction and checked by every *IsValid helper; when false, Street1, City
        /// and State always pass.
        /// </summary>
        protected readonly bool _isAddressRequired;
        protected readonly Dictionary<CountryType, string> _countryToNameMap;
        protected readonly Dictionary<CountryType, ObservableCollection<StateInfo>> _countryToStatesMap;
        /// <summary>
        /// The post code as entered and shown; the document keeps its own unformatted copy.
        /// </summary>
        private string _tempPostCode;
        /// <summary>
        /// False until MarkErrors runs; it stops setters from flagging fields before a full
        /// validation pass has been requested.
        /// </summary>
        private bool _doMarkErrors;
        /// <summary>
        /// Backing store for State; it is null when the document's abbreviation has no match in
        /// StateItems.
        /// </summary>
        private StateInfo _curStateInfo;

        #endregion // Data Members

        #region Private Helpers

        [NotNull]
        private string GetUnformattedPostal([CanBeNull]string postalText)
        {
            // Null becomes an empty string, which the PostCode setter then compares with the
            // stored value.
            if (postalText == null)
            {
                return string.Empty;
            }

            string unformatted = postalText;
            // Only USA and Canada strip spaces and hyphens, for example "K1A 0B1" becomes
            // "K1A0B1"; other countries are stored exactly as typed.
            switch (Country)
            {
                case CountryType.USA:
                case CountryType.CANADA:
                    unformatted = postalText.Replace(" ", "").Replace("-", "");
                    break;
            }

            return unformatted;
        }

        private bool StreetIsValid([CanBeNull]string street)
        {
            // Empty counts as missing only when a complete address is required.
            return !_isAddressRequired || !string.IsNullOrEmpty(street);
        }

        private bool CityIsValid([CanBeNull]string city)
        {
            return !_isAddressRequired || !string.IsNullOrEmpty(city);
        }

        private bool StateIsValid([CanBeNull]StateInfo state)
        {
            // Passes when not required, when a real entry other than EmptyState is chosen, or when
            // the country uses counties and is not CN. For example, a required address in a
            // county-using country other than CN with nothing chosen still passes.
            return (!_isAddressRequired || !(state == null || state == StateInfo.EmptyState) || (_useCountyNotState && Country != CountryType.CN));
        }

        private bool PostCodeIsValid([CanBeNull]string unformatted)
        {
            // CN post codes always pass, whether or not the address is required.
            if (Country == CountryType.CN)
            {
                return true;
            }

            // When required, an empty code fails before format validation is tried; when not
            // required, the format check alone decides the result.
            if (_isAddressRequired)
            {
                return !string.IsNullOrEmpty(unformatted) && ZipCodeFormatting.ValidatePostal(_address.Format, Country, unformatted, false);
            }
            
            return ZipCodeFormatting.ValidatePostal(_address.Format, Country, unformatted, false);
        }

        /// <summary>
        /// Raises the notifications for a change of the address.
        /// </summary>
        private void OnAddressChanged()
        {
            OnChange("AddressDisplayText");
            SysAction.RunAction(AddressChanged, this);
        }

        private void InitializeAddressItems()
        {
            if (StateItems != null)
            {
                // Uses the same county-or-state choice as the State setter, so the lookup reads
                // the field that setter writes.
                string abbreviation = _useCountyNotState ? _address.County : _address.State;
                if (!string.IsNullOrEmpty(abbreviation))
                {
                    // A match goes through the State setter, which raises change events and writes
                    // the abbreviation back only if it differs.
                    StateInfo match = StateItems.FirstOrDefault(stateItem => stateItem.Abbreviation == abbreviation);
                    if (match != null)
                    {
                        State = match;
                    }
                    else
                    {
                        // With no match, only the selection is cleared; the document keeps its
                        // unmatched abbreviation.
                        _curStateInfo = null;
                    }
                }
            }
            else
            {
                _curStateInfo = null;
            }

            // Resets the shown post code from the document and replaces any text typed earlier.
            _tempPostCode = BuildType.Product == BuildProductEnum.Val ? _address.Postal : _address.PostalUnformatted;

            // A selected placeholder with an empty abbreviation is turned into no selection.
            if (State != null && string.IsNullOrEmpty(State.Abbreviation))
            {
                State = null;
            }
        }

        private void RunPostCodeValidation()
        {
            // Validates the entered text rather than the unformatted value, and only after
            // MarkErrors has enabled error marking.
            if (_doMarkErrors && !PostCodeIsValid(_tempPostCode))
            {
                SetErrors("PostCode", new[] { string.IsNullOrWhiteSpace(_tempPostCode) ? RS.ENTER_ZIPCODE : RS.INVALID_ZIPCODE });
            }
            else
            {
                ClearErrors("PostCode");
            }

            // Raised whether or not the error state changed, just as the field setters do.
            SysAction.RunAction(UpdateViolationStatus);
        }

        #endregion // Private Helpers
    }
}
