using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using Core.MP;
using Core.MP.ExtensionMethods;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel.Pricelist
{
	// Ixrerio.Busi.Windows declares a web-service ValidationResult in the global namespace, which would hide WPF's.
	using ValidationResult = System.Windows.Controls.ValidationResult;
	// RelayCommand stands in Core.Sys and in Core.Sys.Windows; this view model means the WPF one (Core.Sys.Windows.MVVM).
	using RelayCommand = Core.Sys.Windows.RelayCommand;
	/// <summary>
	/// Dialog model for requesting a price list by name, city and region, or postal code; the view
	/// listens to CloseEvent and NewPriceListAdded.
	/// </summary>
	public class RequestPriceListViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		private string _errorText;
		private bool _isWorking;
		private string _nameText;
		private string _zipText;
		private RequestPriceListSelectionOption _selectedRequestType;
		private string _selectedCountry;
		private KeyValuePair<string, string> _selectedState;
		private KeyValuePair<string, string> _selectedCity;
		private KeyValuePair<string, string> _selectedLanguage;
		private KeyValuePair<string, string> _selectedProfile;
		private readonly IXm8State _xState;
		private readonly RequestPLListController _listHelper;
		private readonly bool _usesSnackbar;
		private readonly object _listLocker = new object();

		public RequestPriceListViewModel(IXm8State state, bool usesSnackbar)
		{
			_xState = state;
			_usesSnackbar = usesSnackbar;
			DownloadPriceList = new RelayCommand(DownloadPriceListHandler);
			NameButtonClicked = new RelayCommand(NameButtonClickedHandler);
			_listHelper = new RequestPLListController(_xState);

			// Every rebuild of an option list is done under _listLocker, the same lock the
			// validators use when reading the current price lists.
			lock (_listLocker)
			{
				CountryOptions.AddRange(_listHelper.GetAllCountries());
			}


			// Set the country before reading defaults: the SelectedCountry setter refills
			// StateOptions, and the default state and city below depend on it.
			SelectedCountry = _listHelper.GetCurrentCountry();

			switch (_listHelper.GetCurrentCountryType())
			{
				case Jalterel.Core.Project.CountryType.Canada:
					StateBasedOnLocation = RS.PROVINCE;
					break;
				case Jalterel.Core.Project.CountryType.US:
					StateBasedOnLocation = RS.STATE;
					break;
				case Jalterel.Core.Project.CountryType.UK:
				case Jalterel.Core.Project.CountryType.Australia:
				case Jalterel.Core.Project.CountryType.Mexico:
#if false // No version of CountryType holds the Mexican islands.
				case Jalterel.Core.Project.CountryType.MexicoIslands:
#endif
					StateBasedOnLocation = RS.CONTACT_STATE;
					break;
				default:
					StateBasedOnLocation = RS.SELECT_PL_STATE_PROVINCE;
					break;
			}

			lock (_listLocker)
			{
				ProfileOptions.AddRange(_listHelper.GetAvailableProfilesAsync(_xState));
			}

			if (_xState.IsAvailable(Core.Interface.ITables.AvailableEnum.PLNation))
			{
				// ProfileOptions[0] is read even when the list is empty, so the controller must
				// return at least one profile or this throws. With the PLNation feature, the
				// profile that matches the user's code is preferred and the first entry is the
				// fallback.
				SelectedProfile = ProfileOptions.Where(profile => profile.Key == _xState.ProfileCode).DefaultIfEmpty(ProfileOptions[0]).FirstOrDefault();
			}
			else
			{
				SelectedProfile = ProfileOptions[0];
			}

			LanguageOptions.AddRange(_xState.LanguageMethods.GetUILanguages().Select(lang => new KeyValuePair<string, string>(lang.Code, lang.DisplayName)));
			// Falls back to the first UI language when the current culture is not offered; an
			// empty language list throws here.
			SelectedLanguage = LanguageOptions.Where(lang => lang.Key == Cultures.Current).DefaultIfEmpty(LanguageOptions[0]).FirstOrDefault();

			SelectedRequestType = RequestPriceListSelectionOption.CityState;

			ZipText = _listHelper.GetDefaultZip(_xState.UserLastUsed);
			// State must be set before the city because the SelectedState setter refills
			// CityOptions for the selected country and state.
			SelectedState = _listHelper.GetDefaultState(SelectedCountry, _xState.UserLastUsed);
			SelectedCity = _listHelper.GetDefaultCity(SelectedCountry, SelectedState.Key);
		}

		public List<string> CurrentPriceLists
		{
			get
			{
				lock (_listLocker)
				{
					// Returns the controller's own list, not a copy, so callers see later changes
					// to it.
					return _listHelper.CurrentPriceLists;
				}
			}
		}

		public ICommand DownloadPriceList { get; }
		public ICommand NameButtonClicked { get; }
		public ObservableCollection<RequestPriceListSelectionOption> RequestTypeOptions { get; } = new ObservableCollection<RequestPriceListSelectionOption>
			{
				RequestPriceListSelectionOption.Name, RequestPriceListSelectionOption.CityState, RequestPriceListSelectionOption.Zip
			};

		public string NameText
		{
			get => _nameText;
			set
			{
				_nameText = value;
				OnChange(nameof(NameText));
			}
		}

		public string ZipText
		{
			get => _zipText;
			set
			{
				_zipText = value;
				OnChange(nameof(ZipText));
			}
		}

		/// <summary>
		/// The getter always returns Name whatever was set; only the setter has an effect, and it
		/// forwards the value to SelectedRequestType.
		/// </summary>
		public RequestPriceListSelectionOption SelectedRequestTypeViewText
		{
			get => RequestPriceListSelectionOption.Name;
			set
			{
				SelectedRequestType = value;
				OnChange(nameof(SelectedRequestTypeViewText));
			}
		}

		public RequestPriceListSelectionOption SelectedRequestType
		{
			get => _selectedRequestType;
			set
			{
				_selectedRequestType = value;
				OnChange(nameof(SelectedRequestType));
				// CurrentPriceLists is raised as well so bindings that use it, such as the name
				// validator, re-read the list when the request type changes.
				OnChange(nameof(CurrentPriceLists));
			}
		}

		public ObservableCollection<string> CountryOptions { get; } = new ObservableCollection<string>();

		public KeyValuePair<string, string> SelectedState
		{
			get => _selectedState;
			set
			{
				// Setting a state rebuilds CityOptions but keeps SelectedCity, which may then not
				// be in the new list.
				_selectedState = value;
				lock (_listLocker)
				{
					CityOptions.Clear();
					CityOptions.AddRange(_listHelper.GetAllCities(_selectedCountry, _selectedState.Key));
				}
				OnChange(nameof(SelectedState));
			}
		}

		public ObservableCollection<KeyValuePair<string, string>> StateOptions { get; } = new ObservableCollection<KeyValuePair<string, string>>();

		public KeyValuePair<string, string> SelectedCity
		{
			get => _selectedCity;
			set
			{
				_selectedCity = value;
				OnChange(nameof(SelectedCity));
			}
		}

		public ObservableCollection<KeyValuePair<string, string>> CityOptions { get; } = new ObservableCollection<KeyValuePair<string, string>>();

		public KeyValuePair<string, string> SelectedProfile
		{
			get => _selectedProfile;
			set
			{
				_selectedProfile = value;
				OnChange(nameof(SelectedProfile));
			}
		}

		public ObservableCollection<KeyValuePair<string, string>> ProfileOptions { get; } = new ObservableCollection<KeyValuePair<string, string>>();

		public string SelectedCountry
		{
			get => _selectedCountry;
			set
			{
				// Changing the country rebuilds StateOptions only; the selected state and city are
				// kept.
				_selectedCountry = value;
				lock (_listLocker)
				{
					StateOptions.Clear();
					StateOptions.AddRange(_listHelper.GetAllStates(_selectedCountry));
				}
				OnChange(nameof(SelectedCountry));
			}
		}

		public KeyValuePair<string, string> SelectedLanguage
		{
			get => _selectedLanguage;
			set
			{
				_selectedLanguage = value;
				OnChange(nameof(SelectedLanguage));
			}
		}

		public ObservableCollection<KeyValuePair<string, string>> LanguageOptions { get; } = new ObservableCollection<KeyValuePair<string, string>>();

		public string ErrorText
		{
			get => _errorText;
			private set
			{
				_errorText = value;
				OnChange(nameof(ErrorText));
			}
		}

		public bool IsWorking
		{
			get => _isWorking;
			private set
			{
				_isWorking = value;
				OnChange(nameof(IsWorking));
			}
		}

		public string StateBasedOnLocation { get; private set; }


		/// <summary>
		/// Supplies the owner info for the message box when no snackbar is used; if null, the
		/// message box gets null.
		/// </summary>
		public GetMessageBoxInfoFn GetMessageBoxInfo;
		public delegate MessageBoxInfo GetMessageBoxInfoFn();

		public event Action CloseEvent;
		public event Action NewPriceListAdded;

		private void NameButtonClickedHandler()
		{
			SelectedRequestType = RequestPriceListSelectionOption.Name;
		}
		/// <summary>
		/// async void because it runs as a command handler; an exception thrown after an await is
		/// not returned to the caller. IsWorking stays true until the end of the method.
		/// </summary>
		private async void DownloadPriceListHandler()
		{
			IsWorking = true;
			var error = default(string);
			ErrorText = "";

			switch (SelectedRequestType)
			{
				case RequestPriceListSelectionOption.Name:
					// An empty profile key is sent as "00" for name requests only; zip and city
					// requests pass the key as it is.
					if (SelectedProfile.Key == "")
					{
						error = await DownloadPriceListByNameAsync(NameText, "00", SelectedLanguage.Key);
					}
					else
					{
						error = await DownloadPriceListByNameAsync(NameText, SelectedProfile.Key, SelectedLanguage.Key);
					}
					break;

				case RequestPriceListSelectionOption.Zip:
					error = await DownloadPriceListByZipAsync(SelectedCountry, ZipText, SelectedProfile.Key, SelectedLanguage.Key);
					break;

				case RequestPriceListSelectionOption.CityState:
					error = await DownloadPriceListByCityStateAsync(SelectedCountry, SelectedState.Key, SelectedCity.Key, SelectedProfile.Key, SelectedLanguage.Key);
					break;
			}

			if (ValidateOrDisplayError(error))
			{
				SaveLastUsedAndClose();
			}

			// Raised whether or not the download worked, so listeners refresh their list after a
			// failure too.
			NewPriceListAdded?.Invoke();

			IsWorking = false;
		}

		private async Task<string> DownloadPriceListByNameAsync(string name, string profile, string language)
		{
			ValidationResult validator;

			lock (_listLocker)
			{
				validator = PLNameValidator.Validate(_listHelper.CurrentPriceLists, name);
			}

			// The download is tried only when the name is valid. Otherwise the validator's message
			// is returned as the error string.
			return validator.IsValid ? await PriceListDownloader.DownloadPlByNameAsync(LoadPriceListHandler, name, profile, language) : validator.ErrorContent.ToString();

		}

		private async Task<string> DownloadPriceListByZipAsync(string country, string zip, string profile, string language)
		{
			ValidationResult validator;

			lock (_listLocker)
			{
				validator = ZipCodeValidator.Validate(country, zip);
			}

			return validator.IsValid ?  await PriceListDownloader.DownloadPlByZipAsync(LoadPriceListHandler, country, zip, profile, language) : validator.ErrorContent.ToString();
		}

		/// <summary>
		/// City and region requests are not validated here; the downloader's result is returned as
		/// it is.
		/// </summary>
		private async Task<string> DownloadPriceListByCityStateAsync(string country, string state, string city, string profile, string language)
		{
			return await PriceListDownloader.DownloadPlByCityStateAsync(LoadPriceListHandler, country, state, city, profile, language);
		}

		private bool ValidateOrDisplayError(string error)
		{
			// Null or empty means success. The same text becomes ErrorText, so a success clears
			// the error display.
			var isValid = error.IsNullOrEmpty();
			ErrorText = error;
			if (_usesSnackbar)
			{
				ShowSnackbar(isValid ? RS.ADMDL_DOWNLOAD_SUCCEEDED : RS.PLS_NOT_DOWNLOADED);
			}
			else
			{
				ShowMessageBox(MessageType.Info, isValid ? RS.ADMDL_DOWNLOAD_SUCCEEDED : RS.PLS_NOT_DOWNLOADED, GetMessageBoxInfo?.Invoke(), default(MessageBoxAutoId));
			}

			return isValid;
		}

		/// <summary>
		/// Saves the last-used state and zip only after a successful download, then asks the view
		/// to close.
		/// </summary>
		private void SaveLastUsedAndClose()
		{
			_xState.UserLastUsed.PLState = SelectedState.Key;
			_xState.UserLastUsed.PLZip = ZipText;
			CloseEvent?.Invoke();
		}

		/// <summary>
		/// Callback given to the downloader for each downloaded list; it stores the list under its
		/// name and returns what AddOrUpdateDoc returns.
		/// </summary>
		private bool LoadPriceListHandler(Data.PLDoc.PLDoc pl)
		{
			var instance = _xState.Instance;
			var pd = pl.ToData(instance);
			return _xState.Xm8Tables.PriceList.AddOrUpdateDoc(null, pd.Name, pl);
		}

		public enum RequestPriceListSelectionOption
		{
			Name,
			CityState,
			Zip
		}
	}
}
