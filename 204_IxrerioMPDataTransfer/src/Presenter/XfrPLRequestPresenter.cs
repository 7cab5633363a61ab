using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.XactNet.Presenter;
using Core.MP.VelmeRo.Presenter;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    public class XfrPLRequestPresenter : Core.Sys.Presenter<XfrPLRequestModel>
    {

        #region Constants

        /// <summary>
        /// Profile code sent when no specific profile is chosen; it also fills the first slot of
        /// ProfileCodes when the "no specific profile" entry is offered.
        /// </summary>
        private const string ATTRIB_ALL_PROFILES = "00-All";

        #endregion

        #region Private Fields

        private System.Action _eventCloseWindow;
        private bool _cityTextIsEmpty;

        #endregion

        #region Events

        public System.Action EventCloseWindow
        {
            get { return _eventCloseWindow; }
            set
            {
                _eventCloseWindow = value;
                // CloseCommand is rebuilt every time this is assigned, so the command always
                // invokes the latest close handler.
                CloseCommand = new RelayCommand(_eventCloseWindow);
            }
        }

        public System.Action EventDownloadNow;
        public System.Action EventRefresh;
        public System.Action<XAConnectPresenter> MakeXAConnectView;
        public System.Action<PLCatalogSLPresenter> ShowPLCatalogView;
        public System.Action<string> ShowDownloadedSuccessWindow;
        public System.Action ResizeFrame;

        #endregion

        #region Public Properties

        public ICommand CitySLCommand { get; private set; }
        public ICommand CloseCommand { get; private set; }
        public ICommand CountrySLCommand { get; private set; }

        /// <summary>
        /// Command executed when the download button is clicked
        /// </summary>
        public ICommand DownloadNowCmd { get; private set; }
        public ICommand StateSLCommand { get; private set; }
        public RelayCommand<TextChangedArgs> CityTextChangedCommand { get; private set; }

        #endregion

        #region Constructors

        public XfrPLRequestPresenter([NotNull] XfrPLRequestModel model, [CanBeNull] string country = null, [CanBeNull] string state = null, [CanBeNull] string zip = null) : base(model)
        {
            SelectedCities = new ObservableCollection<string>();

            // Without Xm8State no download types, catalog or date are set up, though the commands
            // below are still created.
            if (_model.Xm8State != null)
            {
                // Stays busy until the price list catalog cache has been read and the country,
                // state and ZIP have been applied in the callback.
                IsBusy = true;
                Core.Interface.ITables.IGlobalData globalData = _model.Xm8State.CoreTables.GlobalData;
                const GlobalDataType plCatalogDataType = GlobalDataType.PriceListCatalog;
                globalData.GetAsync(plCatalogDataType, (bytes) =>
                {
                    // Countries are only loaded when there are cached bytes and they load into the
                    // catalog; otherwise the country list is left as it was.
                    if ((bytes != null) && _model.PLCatalogDoc.Load(bytes, true))
                    {
                        _model.GetCountries();
                    }

                    if (string.IsNullOrEmpty(country))
                    {
                        // With no country passed in, the country last used by the user is
                        // converted to a code and used as the default.
                        country = Core.Sys.CountryCode.GetCode(_model.Xm8State.UserLastUsed.Country);
                    }
                    // Null arguments become empty strings because SetCountryStateZip requires
                    // non-null values.
                    SetCountryStateZip(country ?? "", state ?? "", zip ?? "");
                    IsBusy = false;
                });

                ObservableCollection<string> downloadTypes = new ObservableCollection<string>
                    {
                        XfrEnumConversions.XfrPLRequestTypeToDisplay(XfrPLRequestType.FendanexCurrent),
                        XfrEnumConversions.XfrPLRequestTypeToDisplay(XfrPLRequestType.FendanexOld),
                        XfrEnumConversions.XfrPLRequestTypeToDisplay(XfrPLRequestType.FendanexByName),
                        XfrEnumConversions.XfrPLRequestTypeToDisplay(XfrPLRequestType.ProfileByName)
                    };

                _model.DownloadTypes = downloadTypes;
                // Assigning the index also sets panel and date visibility and starts loading the
                // profile list for the first download type.
                SelectedDownloadTypeIndex = 0;
                _model.Date = new XWDateTime(true);
            }

            DownloadNowCmd = new RelayCommand(DownloadNowAction);
            CountrySLCommand = new RelayCommand(CountrySLCommandAction);
            StateSLCommand = new RelayCommand(StateSLCommandAction);
            CitySLCommand = new RelayCommand(CitySLCommandAction);

            // Tracks whether the city box is blank from the text typed into it, which
            // ValidateRegion reads through _cityTextIsEmpty.
            CityTextChangedCommand = new RelayCommand<TextChangedArgs>(CityTextChanged);
        }

        #endregion
        #region Methods

        /// <summary>
        /// Fills ProfileItems and ProfileCodes in matching order, so an index into one addresses
        /// the same profile in the other. The current profile code is preferred over the user's
        /// last used profile when choosing the selection.
        /// </summary>
        private void InitProfileList ()
        {
            var profile = _model.Xm8State.ProfileCode;
            if (string.IsNullOrEmpty(profile))
                profile = _model.Xm8State.UserLastUsed.ProjectProfile;

            XfrPLRequestType downloadType = GetSelectedDownloadType();
            // CustomReplace lists only profiles available for editing; every other type asks for
            // the AllX3 set.
            _model.Xm8State.GetProfilesWithAvailableAsync(downloadType == XfrPLRequestType.ProfileByName ? AvailableEnum.EditPriceLists : AvailableEnum.ViewPriceLists, profileCodes =>
                {
                    if (profileCodes != null)
                    {
                        // An empty code stands for "no specific profile". It is offered only for
                        // types other than CustomReplace, and it is always removed so it never
                        // goes through the name-and-code sorting below.
                        bool allowNoSpecific = downloadType != XfrPLRequestType.ProfileByName && profileCodes.Contains("");
                        profileCodes.Remove("");
                        string [] profileDescriptions = new string[profileCodes.Count];
                        for (int i = 0; i < profileCodes.Count; ++i)
                        {
                            var code = profileCodes[i];
                            // Name and code are joined so one sort orders by name and then by
                            // code; for example "Residential" plus "R1" gives "ResidentialR1".
                            profileDescriptions[i] = _model.Xm8State.CoreTables.ProfileMethods.GetProfileName(code) + code; // sort by name then by code
                        }
                        Array.Sort(profileDescriptions);
                        int selectedIndex = 0;
                        ProfileItems = new ObservableCollection<string>();
                        ProfileCodes = new ObservableCollection<string>();
                        if (allowNoSpecific)
                        {
                            ProfileItems.Add(RS.NO_SPECIFIC_PROFILE);
                            ProfileCodes.Add(ATTRIB_ALL_PROFILES);
                        }
                        foreach (string profileDescription in profileDescriptions)
                        {
                            // Splitting takes the last two characters back off as the code, so
                            // this relies on every profile code being two characters long.
                            string code = profileDescription.Substring(profileDescription.Length - 2);
                            ProfileItems.Add(profileDescription.Substring(0, profileDescription.Length - 2));
                            ProfileCodes.Add(code);
                            if (code == profile)
                                selectedIndex = ProfileItems.Count-1;
                        }
                        SelectedProfileIndex = selectedIndex;
                        // The profile combo box is shown only when there is more than one choice.
                        ComboBoxVisible = ProfileCodes.Count > 1;
                    }
                });
        }

        /// <summary>
        /// Applies a country, state and ZIP in that order, because setting the country clears the
        /// state.
        /// </summary>
        public void SetCountryStateZip([NotNull] string countryCode, [NotNull] string state, [NotNull] string zipCode)
        {
            CountryText = countryCode;
            // An unknown country code is replaced by the first country in the catalog, if the
            // catalog has one.
            if (!IsCountryValid())
            {
                PLCatalogCountryDoc countryDoc;
                if (_model.PLCatalogDoc.Countries.GetFirst(out countryDoc))
                {
                    CountryText = countryDoc.Code;
                }
            }

            // An empty state or ZIP leaves the current value untouched.
            if (!string.IsNullOrEmpty(state))
            {
                StateText = state;
            }
            if (!string.IsNullOrEmpty(zipCode))
            {
                // A supplied ZIP switches the dialog to ZIP mode, which clears the state and city
                // fields.
                IsCityChecked = false;
                // Remove chars after dash if length >5 and USA
                var countryType = Core.Data.Country.GetFromName(Core.Data.Country.GetNameFromCode(CountryText));
                // US ZIP+4 values are cut to the five-digit ZIP; for example "12345-6789" becomes
                // "12345".
                if (countryType == CountryType.USA && zipCode.Length > 5)
                {
                    ZipText = zipCode.Substring(0, 5);
                }
                else
                {
                    ZipText = zipCode;
                }
            }
        }

        public void CitySLCommandAction()
        {
            var presenter = new PLCatalogSLPresenter(new PLCatalogSLModel(_model.Xm8State, PLCatalogSLModel.PLCatSLType.City, StateText, CountryText, _model.PLCatalogDoc));
            presenter.WindowClosedEvent += (model) =>
                {
                    if (model != null && model.LocationCodes != null)
                    {
                        // The selection is rebuilt only when the picker returns a code list;
                        // closing without one keeps the current cities.
                        SelectedCities.Clear();
                        if (model.LocationCodes.Count > 0)
                        {
                            if (model.LocationCodes.Count == 1)
                            {
                                // Single selection
                                CityText = model.LocationCodes[0];
                            }
                            else
                            {
                                // Multiple selection
                                foreach (var code in model.LocationCodes)
                                {
                                    // Cities must be added before CityText is set to "MULTIPLE",
                                    // since that value makes the CityText setter keep
                                    // SelectedCities as it is.
                                    SelectedCities.Add(code);
                                }
                                CityText = "MULTIPLE";
                            }
                        }
                    }
                };
            ShowPLCatalogView.RunAction(presenter);
        }

        public void CountrySLCommandAction()
        {
            var presenter = new PLCatalogSLPresenter(new PLCatalogSLModel(_model.Xm8State, PLCatalogSLModel.PLCatSLType.Country, null, null, _model.PLCatalogDoc));
            presenter.WindowClosedEvent += (model) =>
                {
                    if (model != null && model.LocationCodes != null)
                    {
                        // Only the first returned code is used; a country pick is single-valued.
                        CountryText = model.LocationCodes[0];
                    }
                };
            ShowPLCatalogView.RunAction(presenter);
        }

        public void DownloadNowAction()
        {
            if (ValidateForm())
            {
                Core.Busi.VelmeRo.IVelmeroClient xactnetClient = XfrDelegates.GetXactNetClient(ControlCenterSingleton.Instance.XfrDelegates);
                if (xactnetClient == null)
                {
                    // With no client available the request is abandoned without a message, and the
                    // dialog never becomes busy.
                    return;
                }
                IsBusy = true;
                var type = GetSelectedDownloadType();
                switch (type)
                {
                    case XfrPLRequestType.FendanexByName:
                    case XfrPLRequestType.ProfileByName:
                        xactnetClient.CreateCustomPlRequest(GetSelectedProfile(), PLAreaText, _model.Xm8State.CultureCode, OnCreateComplete, UpdateConnectionStatus);
                        break;
                    case XfrPLRequestType.FendanexOld:
                    case XfrPLRequestType.FendanexCurrent:
                        {
                            var strDate = Core.Busi.SmartObjects.PriceListRequest.GetItemDateValue(Date);
                            // The date is sent only for Regional requests; Fendanex requests pass
                            // null.
                            var fendaNexDate = type == XfrPLRequestType.FendanexOld ? strDate : null;
                            // City mode sends the selected city list with state and country;
                            // otherwise the request is made by ZIP and country.
                            if (IsCityChecked)
                                xactnetClient.CreatePlRequest(
                                    GetSelectedProfile(),
                                    SelectedCities,
                                    StateText,
                                    CountryText,
                                    fendaNexDate,
                                    _model.Xm8State.CultureCode,
                                    OnCreateComplete,
                                    UpdateConnectionStatus
                                    );
                            else
                                xactnetClient.CreatePlRequestByZip(GetSelectedProfile(), ZipText, CountryText, fendaNexDate, _model.Xm8State.CultureCode, OnCreateComplete, UpdateConnectionStatus);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Progress and status reports from the client are accepted and ignored.
        /// </summary>
        private static void UpdateConnectionStatus(string status, string errorLog, System.Collections.Generic.IEnumerable<XnItemMessage> messages, bool complete)
        {
        }

        private void OnCreateComplete(bool result, bool wasDownloadedFromLocalDb, string pricelistName, string reason)
        {
            // A single price list name is wrapped in a list so both callbacks share one report
            // path.
            OnCreateComplete(result, wasDownloadedFromLocalDb, new ObservableCollection<string>() {pricelistName}, reason);
        }

        private void OnCreateComplete(bool result, bool allDownloadedFromLocalDb, [NotNull] ObservableCollection<string> pricelistNames, string reason)
        {
            var xmmessage = JalterelMessage.Instance();
            // The price list data is refreshed before any message is shown, whether the request
            // succeeded or failed.
            if (xmmessage != null)
                xmmessage.RefreshPriceList();

            string message;

            if (result)
            {
                string concatenatedPls = "";
                // Names are listed three per line after a leading line break, with empty names
                // skipped; for example A, B, C, D, E gives "\nA, B, C\nD, E".
                int count = pricelistNames.Count;
                if (count > 0)
                {
                    concatenatedPls = "\n";
                    var usedSpaces = 0;
                    for (int i = 0; i < count; ++i)
                    {
                        string pricelist = pricelistNames[i];
                        if (!string.IsNullOrEmpty(pricelist))
                        {
                            concatenatedPls += pricelist;
                            usedSpaces++;
                            if (usedSpaces < 3 && i < count - 1)
                            {
                                concatenatedPls += ", ";
                            }
                            else if (i < count - 1)
                            {
                                concatenatedPls += "\n";
                                usedSpaces = 0;
                            }
                        }
                    }


                }
                // With no names to list, a plain completion message is shown instead of the count
                // message.
                message = !string.IsNullOrEmpty(concatenatedPls) ? RS.SCHED_EVENT_PL_DOWNLOADED_COUNT(concatenatedPls) : RS.OPERATION_COMPLETED;
            }
            else
            {
                // On failure the reason from the service is shown as the message.
                message = reason;
            }

            if (!string.IsNullOrEmpty(message))
            {
                ShowDownloadedSuccessWindow.RunAction(message);
            }
            EventRefresh.RunAction();
            // A ZIP-not-found failure keeps the dialog open and clears busy so the user can
            // correct the ZIP; every other outcome closes the dialog.
            if (string.Equals(message, Core.Data.Res.RS.THE_ZIP_CODE_WAS_NOT_FOUND))
            {
                IsBusy = false;
            }
            else
            {
                EventCloseWindow?.Invoke();
            }
        }

        private string GetSelectedProfile()
        {
            // With no profile selected, the request is made for all profiles.
            if (SelectedProfileIndex < 0)
                return ATTRIB_ALL_PROFILES;

            return ProfileCodes[SelectedProfileIndex];
        }

        private bool IsCityValid()
        {
            var valid = false;
            PLCatalogCountryDoc countryDoc;
            PLCatalogStateDoc stateDoc;
            if (_model.PLCatalogDoc.Countries.Get(CountryText, out countryDoc) && countryDoc.States.Get(StateText, out stateDoc))
            {
                PLCatalogCityDoc cityDoc;
                valid = stateDoc.Cities.Get(CityText, out cityDoc);
            }
            return valid;
        }

        private bool IsCountryValid()
        {
            return IsCountryValid(CountryText);
        }

        private bool IsCountryValid(string countryCode)
        {
            PLCatalogCountryDoc countryDoc;
            return _model.PLCatalogDoc.Countries.Get(countryCode, out countryDoc);
        }

        private bool IsStateValid()
        {
            var valid = false;
            PLCatalogCountryDoc countryDoc;
            if (_model.PLCatalogDoc.Countries.Get(CountryText, out countryDoc))
            {
                PLCatalogStateDoc stateDoc;
                valid = countryDoc.States.Get(StateText, out stateDoc);
            }
            return valid;
        }

        private void SetAppearLabels()
        {
            _model.SetAppearLabels();
            // The two labels are read from the model, so bindings are notified by hand after the
            // model recalculates them.
            OnChange("CityAppearLabel");
            OnChange("StateAppearLabel");
        }

        /// <summary>
        /// Opens the state picker limited to the current country and keeps only the first state
        /// returned.
        /// </summary>
        public void StateSLCommandAction()
        {
            var presenter = new PLCatalogSLPresenter(new PLCatalogSLModel(_model.Xm8State, PLCatalogSLModel.PLCatSLType.State, null, CountryText, _model.PLCatalogDoc));
            presenter.WindowClosedEvent += (model) =>
                {
                    if (model != null && model.LocationCodes != null)
                    {
                        StateText = model.LocationCodes[0];
                    }
                };
            ShowPLCatalogView.RunAction(presenter);
        }

        private bool ValidateDate()
        {
            // A missing date and an empty date are both rejected.
            if (Date == null || Date.IsEmpty)
            {
                SendWarning(RS.PLEASE_ENTER_DATE);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run from country down to city, so only the first problem found is reported.
        /// </summary>
        private bool ValidateRegion()
        {
            if (string.IsNullOrEmpty(CountryText) || CountryText.Trim().Length == 0)
            {
                SendWarning(RS.ENTER_COUNTRY_CODE);
                return false;
            }
            if (!IsCountryValid())
            {
                SendWarning(RS.INVALID_COUNTRY_CODE);
                return false;
            }
            if (IsCityChecked)
            {
                if (string.IsNullOrEmpty(StateText) || StateText.Trim().Length == 0)
                {
                    SendWarning(RS.ENTER_STATE_CODE);
                    return false;
                }
                if (!IsStateValid())
                {
                    SendWarning(RS.INVALID_STATE_CODE);
                    return false;
                }
                // Emptiness is judged from the typed text, not from CityText, which may still hold
                // an earlier value.
                if (_cityTextIsEmpty)
                {
                    SendWarning(RS.ENTER_CITY_CODE);
                    return false;
                }
                // A multiple-city selection is not checked against the catalog; only a single city
                // must exist in the chosen state.
                if (CityAppearLabel != RS.MULT_ITEMS && !IsCityValid())
                {
                    SendWarning(RS.INVALID_CITY_CODE);
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(ZipText) || ZipText.Trim().Length == 0)
                {
                    SendWarning(Core.Data.Res.RS.ENTER_ZIPCODE);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Valid if not exist a pricelist with the same name, and isn't empty.
        /// </summary>
        public bool ValidateName()
        {
            if (string.IsNullOrEmpty(PLAreaText) || PLAreaText.Trim().Length == 0)
            {
                SendWarning(RS.ENTER_VALID_NAME);
                return false;
            }
            // The duplicate and validity checks use the trimmed name, while the warning shows the
            // name as typed.
            if (_model.CurrentPricelistNames != null && _model.CurrentPricelistNames.Contains(PLAreaText.Trim()))
            {
                SendWarning(RS.PL_UI_EXT_ALREADY_EXISTS(PLAreaText));
                return false;
            }
            if (!ValidData.IsValidPLName(PLAreaText.Trim()))
            {
                SendWarning(RS.INVALID_DATA);
                return false;
            }
            return true;
        }

        public bool ValidateForm()
        {
            // Each download type validates only its own fields; Regional checks the date before
            // the region. A type outside these four passes.
            switch (GetSelectedDownloadType())
            {
                case XfrPLRequestType.FendanexCurrent:
                    {
                        if (!ValidateRegion())
                        {
                            return false;
                        }
                        break;
                    }
                case XfrPLRequestType.FendanexOld:
                    {
                        if (!ValidateDate())
                        {
                            return false;
                        }
                        if (!ValidateRegion())
                        {
                            return false;
                        }
                        break;
                    }
                case XfrPLRequestType.FendanexByName:
                    if (!ValidateName())
                    {
                        return false;
                    }
                    break;
                case XfrPLRequestType.ProfileByName:
                    if (!ValidateName())
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        public void CityTextChanged(TextChangedArgs args)
        {
            _cityTextIsEmpty = (args == null || string.IsNullOrWhiteSpace(args.NewValue));
        }

        public override void Initialized()
        {
            // An empty property name refreshes every binding once the view is ready.
            OnChange(string.Empty);
        }

        private void ChangeZipMask(string countryCode)
        {
            // Countries not listed below keep the previous ZIP mask.
            CountryType code = Core.Sys.CountryCode.GetFromCode(countryCode ?? "");

            switch (code)
            {
                case CountryType.USA:
                    ZipMaskType = MaskType.ZipCode9;
                    break;
                case CountryType.CANADA:
                    ZipMaskType = MaskType.ZipCodeCanadian;
                    break;
                case CountryType.UK:
                    ZipMaskType = MaskType.ZipCodeUnitedKingdom;
                    break;
#if false // India and Mexico: no version of CountryType or MaskType holds them, and CountryCode never gives them.
                case CountryType.IN:
                    ZipMaskType = MaskType.N_ZipCode;
                    break;
                case CountryType.MX:
                    ZipMaskType = MaskType.O_ZipCode;
                    break;
#endif
            }
        }

        #endregion

        #region Public Properties

        public string CityAppearLabel
        {
            get
            {
                return _model.CityAppearLabel;
            }
        }

        public ObservableCollection<string> Cities
        {
            get
            {
                return _model.Cities;
            }
            set
            {
                _model.Cities = value;
                OnChange("Cities");
            }
        }

        public ObservableCollection<string> SelectedCities { get; set; }

        public string CityText
        {
            get
            {
                return _model.CityText;
            }
            set
            {
                // "MULTIPLE" marks a multi-city pick made in the picker; any other value,
                // including null, becomes the only selected city.
                if (value != "MULTIPLE")
                {
                    SelectedCities.Clear();
                    SelectedCities.Add(value);
                }
                _model.CityText = value;
                SetAppearLabels();
                OnChange("CityText");
            }
        }

        [CanBeNull]
        public XWDateTime Date
        {
            get
            {
                return _model.Date;
            }
            set
            {
                _model.Date = value;
                OnChange("Date");
            }
        }

        public bool IsDateVisible
        {
            get
            {
                return _model.IsDateVisible;
            }
            set
            {
                _model.IsDateVisible = value;
                OnChange("IsDateVisible");
            }
        }

        public bool ComboBoxVisible
        {
            get
            {
                return _model.ComboBoxVisible;
            }
            set
            {
                _model.ComboBoxVisible = value;
                OnChange(() => ComboBoxVisible);
            }
        }

        public ObservableCollection<string> Countries
        {
            get
            {
                return _model.Countries;
            }
            set
            {
                _model.Countries = value;
                OnChange("Countries");
            }
        }

        public string CountryText
        {
            get
            {
                return _model.CountryText;
            }
            set
            {
                // Assigning the same value returns early, so the state is not cleared.
                if (_model.CountryText == value) return;

                var isCountryValid = IsCountryValid(value);

                if (!isCountryValid)
                {
                    // Check if is a country name such as such country
                    var newCode = GetValidCodeFromCountryName(value);
                    if (!string.IsNullOrEmpty(newCode))
                    {
                        value = newCode;
                    }
                }

                _model.CountryText = value;
                ChangeZipMask(value);

                // State and ZIP entry are enabled only for a country that exists in the catalog.
                IsStateEnabled = IsCountryValid();
                IsCodeEnabled = IsCountryValid();

                _model.GetStates();
                // Changing the country reloads states and clears the state, which in turn clears
                // the city.
                StateText = string.Empty;
                OnChange("CountryText");
            }    
        }

        private string GetValidCodeFromCountryName(string country)
        {
            CountryType countryType;
            // When the name does not parse, TryParse leaves the default enum value and that
            // value's code is looked up.
            Enum.TryParse(country, out countryType);
            string newCode;
            // The first code form is used when it appears in the country list, otherwise the
            // second form is returned.
            if (!Countries.Contains(newCode = CountryCode.GetCode(countryType)))
            {
                newCode = CountryCode.GetCode2(countryType);
            }
            return newCode;
        }

        public bool IsBusy
        {
            get
            {
                return _model.IsBusy;
            }
            set
            {
                _model.IsBusy = value;
                OnChange("IsBusy");
            }
        }

        public bool IsCityChecked
        {
            get
            {
                return _model.IsCityChecked;
            }
            set
            {
                _model.IsCityChecked = value;
                // City mode and ZIP mode are exclusive; switching to one clears the other's input,
                // and clearing the state also clears the city.
                if (value)
                {
                    // Clean the zip checkbox
                    ZipText = string.Empty;
                }
                else
                {
                    // Clean the city checkbox
                    StateText = null;
                }
                OnChange("IsCityChecked");
                // The ZIP field's enabled state depends on this flag, so its binding is notified
                // as well.
                OnChange(() => IsZipCodeTextFieldEnabled);
            }
        }

        public bool IsCityEnabled
        {
            get
            {
                return _model.IsCityEnabled;
            }
            set
            {
                _model.IsCityEnabled = value;
                OnChange("IsCityEnabled");
            }
        }

        public bool IsCodeEnabled
        {
            get
            {
                return _model.IsCodeEnabled;
            }
            set
            {
                _model.IsCodeEnabled = value;
                OnChange("IsCodeEnabled");
                OnChange(() => IsZipCodeTextFieldEnabled);
            }
        }

        public bool IsZipCodeTextFieldEnabled
        {
            get
            {
                return !IsCityChecked && IsCodeEnabled;
            }
        }

        public bool IsCustomStackPanel
        {
            get
            {
                return _model.IsCustomStackPanel;
            }
            set
            {
                _model.IsCustomStackPanel = value;
                OnChange("IsCustomStackPanel");
            }
        }

        public bool IsStateEnabled
        {
            get
            {
                return _model.IsStateEnabled;
            }
            set
            {
                _model.IsStateEnabled = value;
                OnChange("IsStateEnabled");
            }
        }

        public bool IsFendanexStackPanel
        {
            get
            {
                return _model.IsFendanexStackPanel;
            }
            set
            {
                _model.IsFendanexStackPanel = value;
                OnChange("IsFendanexStackPanel");
            }
        }

        public string PLAreaText
        {
            get
            {
                return _model.PLAreaText;
            }
            set
            {
                _model.PLAreaText = value;
                OnChange("PLAreaText");
            }
        }

        [CanBeNull]
        public ObservableCollection<string> DownloadTypes
        {
            get
            {
                return _model.DownloadTypes;
            }
            set
            {
                _model.DownloadTypes = value;
                OnChange(() => DownloadTypes);
            }
        }

        public XfrPLRequestType GetSelectedDownloadType()
        {
            // A missing list or an out-of-range index is converted from an empty display string.
            string downType = _model.DownloadTypes == null || SelectedDownloadTypeIndex < 0 || SelectedDownloadTypeIndex >= _model.DownloadTypes.Count ? string.Empty : _model.DownloadTypes[SelectedDownloadTypeIndex];
            return XfrEnumConversions.XfrPLRequestTypeFromDisplay(downType);
        }

        public void SetSelectedDownloadType(XfrPLRequestType type)
        {
            // Stays -1 when the type is not in the list, which leaves the panels and profiles as
            // they were.
            var index = -1;
            if (_model.DownloadTypes != null)
            {
                var disp = XfrEnumConversions.XfrPLRequestTypeToDisplay(type);
                for (int i = 0; i < _model.DownloadTypes.Count; ++i)
                {
                    if (_model.DownloadTypes[i] == disp)
                    {
                        index = i;
                        break;
                    }
                }
            }

            SelectedDownloadTypeIndex = index;
        }

        public int SelectedDownloadTypeIndex
        {
            get
            {
                return _model.SelectedDownloadTypeIndex;
            }
            set
            {
                _model.SelectedDownloadTypeIndex = value;
                OnChange("SelectedDownloadTypeIndex");

                // Only a valid index updates the panels, date visibility and profile list; the
                // frame is resized either way.
                if (DownloadTypes != null && value >= 0 && value < DownloadTypes.Count)
                {
                    var downType = XfrEnumConversions.XfrPLRequestTypeFromDisplay(DownloadTypes[value]);
                    // Custom and CustomReplace show the name panel; the region panel is shown for
                    // every other type.
                    IsCustomStackPanel = downType == XfrPLRequestType.ProfileByName || downType == XfrPLRequestType.FendanexByName;
                    IsFendanexStackPanel = !IsCustomStackPanel;
                    IsDateVisible = downType == XfrPLRequestType.FendanexOld;
                    InitProfileList();
                }
                if (ResizeFrame != null)
                    ResizeFrame();
            }
        }

        public ObservableCollection<string> ProfileItems
        {
            get { return _model.ProfileItems; }
            set
            {
                _model.ProfileItems = value;
                OnChange(() => ProfileItems);
            }
        }

        /// <summary>
        /// Holds the codes parallel to ProfileItems; GetSelectedProfile indexes it with
        /// SelectedProfileIndex.
        /// </summary>
        public ObservableCollection<string> ProfileCodes { get; set; }

        public int SelectedProfileIndex
        {
            get { return _model.SelectedProfileIndex; }
            set
            {
                _model.SelectedProfileIndex = value;
                OnChange("SelectedProfileIndex");
            }
        }

        public string StateAppearLabel
        {
            get
            {
                return _model.StateAppearLabel;
            }
        }

        public ObservableCollection<string> StatesOrProvinces
        {
            get
            {
                return _model.StatesOrProvinces;
            }
            set
            {
                _model.StatesOrProvinces = value;
                OnChange("StatesOrProvinces");
            }
        }

        public string StateText
        {
            get
            {
                return _model.StateText;
            }
            set
            {
                // Assigning the same value returns early, so the city is not cleared.
                if (_model.StateText == value) return;

                _model.StateText = value;
                // Cities are reloaded for the new state before the city is cleared, and city entry
                // is enabled only for a state in the catalog.
                _model.GetCities();

                IsCityEnabled = IsStateValid();
                CityText = null;
                OnChange("StateText");
            }
        }

        public MaskType ZipMaskType
        {
            get
            {
                return _model.ZipMaskType;
            }
            set
            {
                _model.ZipMaskType = value;
                OnChange("ZipMaskType");
            }
        }

        public string ZipText
        {
            get
            {
                return _model.ZipText;
            }
            set
            {
                _model.ZipText = value;
                OnChange("ZipText");
            }
        }

        #endregion
    }
}
