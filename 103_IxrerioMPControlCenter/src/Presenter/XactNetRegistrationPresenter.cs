namespace Ixrerio.MP.ControlCenter.Presenter
{
    using Core.Interface.ITables;
    using System.Collections.Generic;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Jalterel.Core.Project.Busi;
    using Jalterel.Core.Project;
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Controls;
    using Core.Sys.Windows;
    using TinyMessenger;
    using Shared.Models;
    using Shared.Messages;
    using Shared.IoC;
    using ValidationResult = System.Windows.Controls.ValidationResult;
    using IXm8State = Ixrerio.Interface.ITables.IXm8State;
    using AvailableEnum = Core.Interface.ITables.AvailableEnum;

    /// <summary>
    /// Encapsulates the business logic behind the XactNetRegistrationView
    /// </summary>
    public class XactNetRegistrationPresenter : PresenterBase
    {
        #region MEMBERS
        /// <summary>
        /// The Xactnet address model.
        /// </summary>
        private readonly XactNetRegistrationModel _xactNetRegistrationModel;

        /// <summary>
        /// The ui async context.
        /// </summary>
        private readonly SynchronizationContext _uiContext;

        /// <summary>
        /// The messenger.
        /// </summary>
        private readonly ITinyMessengerHub _messenger;

        /// <summary>
        /// The state tables interface.
        /// </summary>
        private readonly IXm8State _xm8State;

        /// <summary>
        /// Used to host states for each country by using a <see cref="KeyValuePair{T, T1}"/>.
        /// Use the country code as the key and the list of states as the value.
        /// </summary>
        private Dictionary<CountryType, List<StateInfo>> _statesInCountries;

        /// <summary>
        /// Used to host a list of states.
        /// </summary>
        private ObservableCollection<StateInfo> _states;

        /// <summary>
        /// The selected country.
        /// </summary>
        private KeyValuePair<CountryType, string> _selectedCountryRestriction;

        /// <summary>
        /// The selected state.
        /// </summary>
        private StateInfo _selectedStateRestriction;

        /// <summary>
        /// The address to add to XactNet.
        /// </summary>
        private string _xactNetAddress;

        /// <summary>
        /// The license string.
        /// </summary>
        private string _licenseText;

        /// <summary>
        /// The email.
        /// </summary>
        private string _email;

        /// <summary>
        /// Should the progress bar be visible.
        /// </summary>
        private bool _showProgressBar;

        /// <summary>
        /// Is the check box for licence agreement checked.
        /// </summary>
        private bool _isLicenseAgreementBoxChecked;

        /// <summary>
        /// Whether or not the current xactnet address string is valid.
        /// </summary>
        private bool _isXactNetAddressValid;

        /// <summary>
        /// Whether or not the current email is valid.
        /// </summary>
        private bool _isEmailValid;

        /// <summary>
        /// States for the view to view appropriate grid.
        /// </summary>
        private RegistrationViewStates _currentViewState;
        #endregion MEMBERS

        #region PROPERTY
        /// <summary>
        /// Gets the Countries collection.
        /// </summary>
        public ObservableCollection<KeyValuePair<CountryType, string>> Countries { get; } = new ObservableCollection<KeyValuePair<CountryType, string>>();

        /// <summary>
        /// Gets or sets an action to do when the dialog closes.
        /// </summary>
        public Action Close { get; set; }

        /// <summary>
        /// Gets or sets the States.
        /// </summary>
        public ObservableCollection<StateInfo> States
        {
            get => this._states;

            set
            {
                _states = value;
                OnChange(nameof(States));
            }
        }

        /// <summary>
        /// Gets or sets the selected state abbreviation.
        /// </summary>
        public StateInfo SelectedStateRestriction
        {
            get => _selectedStateRestriction;
            set
            {
                _selectedStateRestriction = value;
                OnChange(nameof(SelectedStateRestriction));
            }
        }

        /// <summary>
        /// Gets or sets the selected country code.
        /// </summary>
        public KeyValuePair<CountryType, string> SelectedCountryRestriction
        {
            get
            {
                // A default key counts as no selection yet, so reading the property picks the
                // first country through the setter, which also loads that country's states.
                if (_selectedCountryRestriction.Key == default(CountryType))
                {
                    // If Countries is empty, FirstOrDefault gives the default pair again and the
                    // dictionary lookup in the setter fails.
                    SelectedCountryRestriction = Countries.FirstOrDefault();
                }

                return _selectedCountryRestriction;
            }

            set
            {
                _selectedCountryRestriction = value;
                // The key must be in the dictionary filled by InitializeCountryInfo, or the
                // indexer throws KeyNotFoundException; the state list is copied so the view's
                // collection is separate from the cached one.
                States = new ObservableCollection<StateInfo>(_statesInCountries[_selectedCountryRestriction.Key]);
                // Resetting the state on every country change keeps a state from another country
                // from being submitted; it is null when the country has no states.
                SelectedStateRestriction = States.FirstOrDefault();
            }
        }
        /// <summary>
        /// Gets or sets ValidationEnabled.
        /// </summary>
        public static bool ValidationEnabled { get; set; }

        /// <summary>
        /// Gets or sets checker for is xactnet address valid.
        /// </summary>
        public bool IsXactNetAddressValid
        {
            get => _isXactNetAddressValid;

            set
            {
                _isXactNetAddressValid = value;
                OnChange(nameof(IsXactNetAddressValid));
                OnChange(nameof(IsRegistrationButtonEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the checker for is email valid.
        /// </summary>
        public bool IsEmailValid
        {
            get => _isEmailValid;
            set
            {
                _isEmailValid = value;
                OnChange(nameof(IsEmailValid));
                OnChange(nameof(IsRegistrationButtonEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the boolean indicating the enabling of register button.
        /// </summary>
        public bool IsRegistrationButtonEnabled => IsXactNetAddressValid && IsLicenseAgreementBoxChecked && IsEmailValid;

        /// <summary>
        /// Gets the boolean indicating the Header Footer visibility.
        /// </summary>
        public bool HeaderAndFooterVisibility => _currentViewState == RegistrationViewStates.Register || _currentViewState == RegistrationViewStates.Recover;

        /// <summary>
        /// Gets or sets the indicator of progress bar is being shown.
        /// </summary>
        public bool ShowProgressBar
        {
            get => _showProgressBar;
            set
            {
                _showProgressBar = value;
                OnChange(nameof(ShowProgressBar));
                OnChange(nameof(IsRegistrationFormEnabled));
                OnChange(nameof(GridOpacity));
            }
        }

        /// <summary>
        /// Gets or sets a boolean indicationg if the registration form is enabled.
        /// </summary>
        public bool IsRegistrationFormEnabled
        {
            // This is the inverse of ShowProgressBar, so both names always stay in step through a
            // single field.
            get => !ShowProgressBar;
            set => ShowProgressBar = !value;
        }

        /// <summary>
        /// Gets the boolean indicating the visibility of grid showing the license.
        /// </summary>
        public bool LicenseAgreementGridVisibility => _currentViewState == RegistrationViewStates.License;

        /// <summary>
        /// Gets the boolean indicating the visibility of grid showing the registration.
        /// </summary>
        public bool RegisterXactNetAdressGridVisibility => _currentViewState == RegistrationViewStates.Register;

        /// <summary>
        /// Gets the boolean indicationg the visibility of grid showing the address recovery.
        /// </summary>
        public bool RecoverExistingXactNetAdressGridVisibility => _currentViewState == RegistrationViewStates.Recover;

        /// <summary>
        /// Gets or sets the boolean indication the license checkbox is checked.
        /// </summary>
        public bool IsLicenseAgreementBoxChecked
        {
            get => _isLicenseAgreementBoxChecked;

            set
            {
                _isLicenseAgreementBoxChecked = value;
                OnChange(nameof(IsLicenseAgreementBoxChecked));
                OnChange(nameof(IsRegistrationButtonEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the company name.
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets the xactnet address.
        /// </summary>
        public string XactNetAddress
        {
            get => _xactNetAddress;
            set
            {
                // The stored address is always upper case, but validation runs on the raw value; a
                // null value throws NullReferenceException before any validation.
                _xactNetAddress = value.ToUpper();
                string xnetAddressValid = XactNetRegistrationModel.ValidateXNAddress(value);
                if (xnetAddressValid?.Length > 0)
                {
                    IsXactNetAddressValid = false;
                    // The binding reports this exception as a validation error; the value has
                    // already been stored, so the field keeps the invalid text.
                    throw new ValidationException(xnetAddressValid);
                }
                else
                {
                    IsXactNetAddressValid = true;
                    OnChange(nameof(IsRegistrationButtonEnabled));
                }
                OnChange(nameof(XactNetAddress));
            }
        }

        /// <summary>
        /// Gets or sets the contact name.
        /// </summary>
        public string ContactName { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        public string Email
        {
            get => this._email;
            set
            {
                _email = value;
                // Only a minimal check: non-empty, no spaces and at least one '@'. For example
                // "a@b" passes and "a b@c" fails.
                if (string.IsNullOrEmpty(value) || value.Contains(" ") || !value.Contains("@"))
                {
                    IsEmailValid = false;
                    // The invalid value stays in _email and IsEmailValid is false, so the register
                    // button stays disabled.
                    throw new ValidationException(Ixrerio.Data.Res.RS.XCC_CREATE_INVALID_EMAIL);
                }

                IsEmailValid = true;
                OnChange(nameof(Email));
            }
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the license.
        /// </summary>
        public string LicenseText
        {
            get => _licenseText;
            set
            {
                _licenseText = value;
                OnChange(nameof(LicenseText));
            }
        }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the fax.
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Gets or sets the company address.
        /// </summary>
        public string CompanyAddress { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        public string Zip { get; set; }

        /// <summary>
        /// Gets a double representing GridOpacity. The opacity value is reduced to show the progress bar is being used.
        /// </summary>
        public double GridOpacity
        {
            get
            {
                if (!IsRegistrationFormEnabled)
                {
                    return 0.3;
                }

                // The enabled value is 100.0; WPF clamps opacity to the range 0 to 1, so this
                // shows as fully opaque.
                return 100.0;
            }
        }

        /// <summary>
        /// Gets or sets the Register Xactnet Address.
        /// </summary>
        public RelayCommand RegisterXactNetAddressCommand { get; set; }

        /// <summary>
        /// Gets or sets the Back From License View Command.
        /// </summary>
        public RelayCommand BackFromLicenseViewCommand { get; set; }

        /// <summary>
        /// Gets or sets the Register New Click.
        /// </summary>
        public RelayCommand RegisterNewClick { get; set; }

        /// <summary>
        /// Gets or sets the Recover Existing Command.
        /// </summary>
        public RelayCommand RecoverExistingCommand { get; set; }

        /// <summary>
        /// Gets or sets the Recover Button Command.
        /// </summary>
        public RelayCommand RecoverButtonCommand { get; set; }
        #endregion PROPERTY

        /// <summary>
        /// Initializes a new instance of the <see cref="XactNetRegistrationPresenter"/> class.
        /// </summary>
        /// <param name="xm8State">The ixrerio object state class.</param>
        public XactNetRegistrationPresenter(IXm8State xm8State)
        {
            _xm8State = xm8State;
            _messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _xactNetRegistrationModel = new XactNetRegistrationModel(Global.Model.DeviceSettings.Instance);
            // Commands are created before the country data loads, so the bindings see non-null
            // commands.
            SetupCommands();
            // This needs _xm8State, so it must run after that field is set.
            InitializeCountryInfo();
            // The context is captured here, so the presenter must be built on the UI thread; later
            // callbacks from the worker thread are sent through it.
            _uiContext = SynchronizationContext.Current;
            _currentViewState = RegistrationViewStates.Register;
        }

        /// <summary>
        /// Sets up the commands.
        /// </summary>
        private void SetupCommands()
        {
            RegisterXactNetAddressCommand = new RelayCommand(OnRegisterXactNetAddress);
            BackFromLicenseViewCommand = new RelayCommand(() => SetCurrentViewState(RegistrationViewStates.Register));
            RegisterNewClick = new RelayCommand(() => SetCurrentViewState(RegistrationViewStates.Register));
            RecoverExistingCommand = new RelayCommand(() => SetCurrentViewState(RegistrationViewStates.Recover));
        }

        /// <summary>
        /// Wrapper for registering onto Xactnet without blocking the UI.
        /// </summary>
        private void OnRegisterXactNetAddress()
        {
            ShowProgressBar = true;
            // This runs on the thread pool so the UI stays responsive; exceptions thrown before
            // the try block in RegisterThisXactNetAddressAsync are not observed.
            Task.Run(RegisterXactNetAddressAsync);
        }

        /// <summary>
        /// registers Xactnet address
        /// </summary>
        /// <returns>A task representing the registration.</returns>
        private async Task RegisterXactNetAddressAsync()
        {
            // The request object belongs to the model and is filled in place, so
            // RegisterNewOnXactNet sends these values.
            Shared.Data.RegistrationInfoDocWrapper model = _xactNetRegistrationModel.RegistrationInfo;

            // This throws NullReferenceException when the selected country has no states, because
            // SelectedStateRestriction is null.
            model.AddressData = GetAddressDoc();
            model.CompanyName = CompanyName;
            model.Contact = ContactName;
            model.Email = Email;
            model.FaxData = GetFaxModel();
            model.PhoneData = GetPhoneModel();
            model.IsFirstRegistration = true;
            model.UserName = UserName;
            model.XactNetAddress = XactNetAddress;

            await RegisterThisXactNetAddressAsync();
        }

        /// <summary>
        /// Registers the address on XactNet and closes the dialog on success.
        /// </summary>
        private async Task RegisterThisXactNetAddressAsync()
        {
            try
            {
                if (await _xactNetRegistrationModel.RegisterNewOnXactNet())
                {
                    // This runs on a worker thread; the property change notifications are raised
                    // from that thread.
                    ShowProgressBar = false;
                    // Other listeners learn of the new address before the dialog closes.
                    _messenger.PublishAsync(new XactNetAddressRegisteredMessage(this, XactNetAddress, true));

                    // Send blocks until Close runs on the UI thread, because window operations
                    // need that thread.
                    _uiContext.Send(close =>
                    {
                        Close?.Invoke();
                    }, null);
                }
                else
                {
                    // A false result only hides the progress bar; the user gets no message.
                    ShowProgressBar = false;
                }
            }
            catch (Exception ex)
            {
                ShowProgressBar = false;
                IsRegistrationFormEnabled = true;

                // The error is shown on the UI thread and the form is enabled again so the user
                // can correct the input and retry.
                _uiContext.Send(showMessage =>
                {
                    ShowMessageBox(MessageType.Error, ex.Message, null, MessageBoxAutoId.Jalterel);
                }, null);
            }
        }

        /// <summary>
        /// Get a model from the address.
        /// </summary>
        /// <returns>The address model.</returns>
        private AddressModel GetAddressDoc() => new AddressModel(new Ixrerio.Data.Contact.AddressDoc() { Street = CompanyAddress, City = City, State = SelectedStateRestriction.Abbreviation, Country = (Core.Sys.CountryType)SelectedCountryRestriction.Key, Postal = Zip });


        /// <summary>
        /// Get a model from the fax.
        /// </summary>
        /// <returns>The fax model.</returns>
        private PhoneModel GetFaxModel() => new PhoneModel(Core.Sys.FunctionalExtensions.Tee(new Ixrerio.Data.Contact.PhoneDoc(), doc => ((Jalterel.Core.Project.Contact.IPhoneDoc)doc).Phone = Fax));

        /// <summary>
        /// Get a model from the phone number.
        /// </summary>
        /// <returns>The phone model.</returns>
        private PhoneModel GetPhoneModel() => new PhoneModel(Core.Sys.FunctionalExtensions.Tee(new Ixrerio.Data.Contact.PhoneDoc(), doc => ((Jalterel.Core.Project.Contact.IPhoneDoc)doc).Phone = PhoneNumber));

        /// <summary>
        /// Gets the license agreement.
        /// </summary>
        private async void GetLicenseAgreement()
        {
            // The view switches before the await, so the license grid appears with the progress
            // bar while the text loads.
            SetCurrentViewState(RegistrationViewStates.License);
            ShowProgressBar = true;

            // The license text is fetched only once and cached in LicenseText; a null License in
            // the response leaves it null, so the next call fetches again.
            if (this.LicenseText == null)
            {
                var licenseResponse = await _xactNetRegistrationModel.GetLicenseText();

                if (licenseResponse.License != null)
                {
                    LicenseText = licenseResponse.License;
                }
            }

            ShowProgressBar = false;
        }

        /// <summary>
        /// sets current view state. triggers cascade for various views to show/hide.
        /// </summary>
        /// <param name="state">state i want to view.</param>
        private void SetCurrentViewState(RegistrationViewStates state)
        {
            _currentViewState = state;
            // A null property name tells WPF that every property changed, so all grid visibilities
            // and the header and footer refresh together.
            OnChange(null);
        }

        /// <summary>
        /// sets current view to view License agreement.
        /// </summary>
        public void SwitchToLicenseAgreementGrid()
        {
            // Async void returns at its first await; the view state is set inside and again here.
            GetLicenseAgreement();
            SetCurrentViewState(RegistrationViewStates.License);
        }

        /// <summary>
        /// sets current view to view recovery grid.
        /// </summary>
        public void SwitchToRecoveryGrid()
        {
            SetCurrentViewState(RegistrationViewStates.Recover);
        }

        /// <summary>
        /// switch back from recovery to normal transactnet registration.
        /// </summary>
        public void SwitchToRegisterXactNetGrid()
        {
            SetCurrentViewState(RegistrationViewStates.Register);
        }

        /// <summary>
        /// Initializes the state information for the selected country.
        /// </summary>
        private void InitializeCountryInfo()
        {
            // The recap availability flag controls which countries and states are returned.
            Jalterel.Core.Project.Busi.Countries.GetCountryInfo(
                _xm8State.IsAvailable(AvailableEnum.COUNTRY_RECAP),
                out var statesInCountries, 
                out var countries);

            _statesInCountries = statesInCountries;

            foreach (var country in countries)
            {
                Countries.Add(country);
            }

            // The last country is the initial selection; the setter also loads its states.
            SelectedCountryRestriction = Countries.LastOrDefault();
        }

        private enum RegistrationViewStates
        {
            Register,
            Recover,
            License
        }
    }

    /// <summary>
    /// Validates the xactnet address.
    /// </summary>
    /// <seealso cref="System.Windows.Controls.ValidationRule" />
    public class XnetAddressRule : ValidationRule
    {
        /// <summary>
        /// Validates entered Xnetaddress.
        /// </summary>
        /// <param name="value">xactnetaddress.</param>
        /// <param name="cultureInfo">culture.</param>
        /// <returns>Validation result.</returns>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // This is a static switch for every instance, so while it is off all addresses pass.
            if (!XactNetRegistrationPresenter.ValidationEnabled)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                if ((value != null && value.ToString().Length == 0) || value == null)
                {
                    return new ValidationResult(false, Ixrerio.Data.InspRes.RS.REQUIRED_FIELD);
                }

                // Rejects @, |, ', ; and whitespace, rejects an all-digit value and two reserved
                // names matched without regard to case. For example "123" fails and "ABC1" passes.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^(?!.*[@|';\s])(?!^\d+$)(?!^(?i:XACTNET\.HOME)$)(?!^(?i:FENDANEX\.HOME)$).+$");
                return regex.IsMatch(value.ToString()) ? ValidationResult.ValidResult : new ValidationResult(false, Core.Data.Res.RS.INVALID_ADDRESS_TITLE);
            }
            catch (Exception exc)
            {
                return new ValidationResult(false, "Illegal characters or " + exc.Message);
            }
        }
    }

    /// <summary>
    /// Validates the input text boxes have empty values or not.
    /// </summary>
    /// <seealso cref="System.Windows.Controls.ValidationRule" />
    public class ValidateNotEmptyRule : ValidationRule
    {
        /// <summary>
        /// Empty string validation.
        /// </summary>
        /// <param name="value">input value.</param>
        /// <param name="cultureInfo">culture.</param>
        /// <returns>Validation result.</returns>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // This shares the same static switch as XnetAddressRule.
            if (!XactNetRegistrationPresenter.ValidationEnabled)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                // Whitespace-only input counts as non-empty.
                return value != null && value.ToString().Length > 0 ? ValidationResult.ValidResult : new ValidationResult(false, Ixrerio.Data.InspRes.RS.REQUIRED_FIELD);
            }
            catch (Exception exc)
            {
                return new ValidationResult(false, "Something went wrong... " + exc.Message);
            }
        }
    }
}
