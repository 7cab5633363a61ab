/*
 * Runs price-list downloads and loads for the pricing screen, and reports each outcome through
 * live-data fields that screens observe. A download starts in one of two ways: directly through
 * DownloadPriceListAsync, or through AutoGpsDownload, which waits for one location fix, turns it
 * into a postal address and then downloads by postal code. While a download runs, the class
 * subscribes to progress messages on the messenger hub and keeps a record of the download in
 * _currentPriceListDownload. The finally block of DownloadPriceListAsync clears that record and
 * unsubscribes. When auto-load is requested, a finished download goes on to LoadPriceListAsync,
 * which checks for a currency conflict, loads on a worker thread and posts either PriceListLoaded
 * or PriceListLoadedError.
 */
using Android.Arch.Lifecycle;
using Shared.Data;
using Shared.Logging;
using Shared.Models;
using Shared.Networking.Errors;
using Shared.PriceListDownload;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.LiveData;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Utilities;
using Javax.Net.Ssl;
using Java.Net;
using android = Android;
using css = Shared.ItemSearch.Lucene;
using Project = Shared.Project;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Ixrerio;
using Shared.Abstracts;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Networking;
using Shared.IoC;
using System;

namespace EldeRex.ClaimInfo.Pricing
{
  /// <summary>
  /// Implements ILocationUpdateListener so the location helper created in
  /// DownloadPriceListFromGPSInternalAsync can call back into OnLocationUpdate or
  /// OnLocationUpdateFailed.
  /// </summary>
  public class PriceListViewModel : ViewModel, ILocationUpdateListener
  {
    /// <summary>
    /// Set from the argument when a download starts, then replaced by the key the download manager
    /// returns. The cancellation and error intents read it.
    /// </summary>
    public PriceListKey PriceListKey { get; private set; }
    public string       PostalCode   { get; private set; }

    /// <summary>
    /// Posted true when the location fix fails or resolves to no address.
    /// </summary>
    public ILiveData<bool> IsGpsDisabled
    {
      get
      {
        return this._isGpsDisabled;
      }
    }

    /// <summary>
    /// Posted true only when a download fails with NetworkTaskException.ErrorType.NotAuthorized.
    /// </summary>
    public ILiveData<bool> LoginRequired
    {
      get
      {
        return this._loginRequired;
      }
    }

    /// <summary>
    /// Besides informing observers, LoadPriceListAsync reads this value to refuse a second load
    /// while one is running.
    /// </summary>
    public ILiveData<bool> IsLoadingPriceList
    {
      get
      {
        return this._isLoadingPriceList;
      }
    }

    public ILiveData<float> PriceListProgress
    {
      get
      {
        return this._priceListProgress;
      }
    }

    /// <summary>
    /// Carries the downloaded key as a string, or null when the manager returned no key.
    /// </summary>
    public ILiveData<string> PriceListDownloadComplete
    {
      get
      {
        return this._priceListDownloadComplete;
      }
    }

    /// <summary>
    /// The intent uses PriceListDownloadCompleteAction and carries ErrorMessageKey and
    /// PriceListKeyKey extras.
    /// </summary>
    public ILiveData<android.Content.Intent> PriceListDownloadError
    {
      get
      {
        return this._priceListDownloadError;
      }
    }

    /// <summary>
    /// The intent carries IsGpsPriceListDownloadKey and PriceListKeyKey extras.
    /// </summary>
    public ILiveData<android.Content.Intent> PriceListDownloadCancelled
    {
      get
      {
        return this._priceListDownloadCancelled;
      }
    }

    /// <summary>
    /// The tuple is (title, message). The title is null when the error comes from a currency
    /// conflict.
    /// </summary>
    public ILiveData<(string, string)> PriceListLoadedError
    {
      get
      {
        return this._priceListLoadedError;
      }
    }

    public ILiveData<string> PriceListLoaded
    {
      get
      {
        return this._priceListLoaded;
      }
    }

    /// <summary>
    /// Intent action strings. Within this file, errors are built with the complete action and
    /// cancellations with the cancelled action.
    /// </summary>
    public const string PriceListServiceAction    = "PriceListServiceAction";
    public const string AutoLoadPricelist         = "AutoLoadPricelist";
    public const string PriceListDownloadCompleteAction   = "PriceListDownloadComplete";
    public const string PriceListDownloadProgressAction   = "PriceListDownloadProgress";
    public const string PriceListDownloadCancelledAction  = "PriceListDownloadCancelled";
    public const string PriceListLoadedAction = "PriceListLoaded";
    public const string PriceListLoadStartedAction = "PriceListLoadStarted";
    public const string PriceListLoadErrorAction = "PriceListLoadError";

    public const string DownloadPriceListByNameAction = "download_pricelist_by_name";

     /// <summary>
     /// Extra keys. This class fills ErrorMessageKey, PriceListKeyKey and
     /// IsGpsPriceListDownloadKey, and PricingFragment reads CheckPointKey.
     /// </summary>
     public const string SuccessKey        = "Success";
    public const string ErrorMessageKey   = "ErrorMessage";
    public const string ProgressKey       = "Progress";
    public const string PriceListKeyKey   = "PriceListKey";
    public const string PostalCodeKey     = "PostalCode";
    public const string ProfileCodeKey    = "ProfileCode";
    public const string CountryKey        = "Country";
    public const string CheckPointKey     = "CheckPoint";
    public const string IsGpsPriceListDownloadKey = "IsGpsPriceListDownload";

    private string            _profileCode;
    private string            _country;

    /// <summary>
    /// Stored for each download. _isCheckPoint picks the checkpoint loader and skips the project
    /// display update after a load.
    /// </summary>
    private bool _autoLoadPricelist;
    private bool _isCheckPoint;

    private MutableLiveData<bool>                         _isGpsDisabled            = new MutableLiveData<bool>();
    private MutableLiveData<bool>                         _loginRequired            = new MutableLiveData<bool>();
    private SingleLiveEvent<bool>                         _isLoadingPriceList       = new SingleLiveEvent<bool>();
    private MutableLiveData<float>                        _priceListProgress        = new MutableLiveData<float>();
    private SingleLiveEvent<string>                       _priceListDownloadComplete = new SingleLiveEvent<string>();
    private SingleLiveEvent<android.Content.Intent>       _priceListDownloadError   = new SingleLiveEvent<android.Content.Intent>();
    private SingleLiveEvent<android.Content.Intent>       _priceListDownloadCancelled = new SingleLiveEvent<android.Content.Intent>();
    private SingleLiveEvent<(string, string)>             _priceListLoadedError     = new SingleLiveEvent<(string, string)>();
    private SingleLiveEvent<string>                       _priceListLoaded          = new SingleLiveEvent<string>();

    /// <summary>
    /// _currentPriceListDownload is the most recently started download and is null when none is
    /// recorded. _cancelledPriceListDownload is set only when a GPS download is cancelled in favour
    /// of a new one.
    /// </summary>
    private PriceListDownloadInfo _currentPriceListDownload;
    private PriceListDownloadInfo _cancelledPriceListDownload;

    private ILocationProviderHelper   _locationProviderHelper;
    /// <summary>
    /// Completed by the location callbacks. AutoGpsDownload inspects it so that only one GPS
    /// attempt runs at a time.
    /// </summary>
    private TaskCompletionSource<object> _locationTaskCompletionSource;

    /// <summary>
    /// True only when a download record exists and the manager reports that record's key as not
    /// currently downloading.
    /// </summary>
    public bool IsPriceListCurrentlyDownloading
    {
      get
      {
        var priceListDownloadManager = IoCContainer.Instance.Resolve<IPriceListDownloadManager>();
        return _currentPriceListDownload != null && !priceListDownloadManager.IsPriceListCurrentlyDownloading(_currentPriceListDownload.PLDownloadKey);
      }
    }

    /// <summary>
    /// DownloadPriceListFromGPSInternalAsync replaces the profile code stored here with the current
    /// project's profile code before any download uses it.
    /// </summary>
    public async void AutoGpsDownload(string profileCode = null)
    {
      _profileCode = profileCode;

      if (!ShouldAutoDownloadPriceList()) return;

      //only allow 1 attempt at a time to download price list via Gps 
      if (this._locationTaskCompletionSource?.Task == null || this._locationTaskCompletionSource.Task.IsCompleted)
      {
        // The await lasts until a location callback completes the task source, which happens after
        // the resulting download finishes.
        await DownloadPriceListFromGPSInternalAsync();
      }
    }

    /// <summary>
    /// When the dialog asks by code, that code is compared directly. Otherwise the postal code and
    /// country are first resolved to a code with the project's profile code. Returns true if any
    /// loaded key's Name equals the code.
    /// </summary>
    public async Task<bool> IsPriceListAlreadyDownloaded(RequestPriceListDialogData data)
    {
      var plCode = data.IsByPriceListCode ? data.PriceListCode : null;

      var plKeys = ModelManager.CurrentProjectModel.Pricing.PriceListsKeys;

      if (string.IsNullOrEmpty(plCode))
      {
        // Converts the country type to its full name and from there to the ISO code that the
        // postal lookup expects.
        var iso2countryName = CountryModel.GetIsoCodeFromFullCountryName(CountryModel.GetFullCountryName(data.CountryType));
        var plCodeByPostal = await PriceListModel.PostalCodeToPriceListCodeAsync(data.PostalCode, iso2countryName, ModelManager.CurrentProjectModel.EstKey.ProfileCode);
        plCode = plCodeByPostal;
      }
         
      return plKeys.Any(plKey => plKey?.Name == plCode);
    }

    /// <summary>
    /// Arguments are stored in fields first because the catch handlers, DownloadPriceListCancelled,
    /// DownloadPriceListError and the later load all read them.
    /// </summary>
    public async Task DownloadPriceListAsync(
        PriceListKey plKey,
        string      postalCode,
        string      profileCode,
        CountryType countryType,
        bool        isCheckPoint      = false,
        bool        isGpsDownload     = false,
        bool        autoLoadPriceList = false,
        bool        checkAllCultures  = true)
    {
      PriceListKey = plKey;
      PostalCode   = postalCode;
      _profileCode = profileCode;
      // Only the two-letter code of the country type is kept.
      _country     = CountryCode.GetCode2(countryType);
      _isCheckPoint = isCheckPoint;
      _autoLoadPricelist = autoLoadPriceList;
      var downloadCheckAllCultures = checkAllCultures;

      // An empty key means a download by postal code, for example CreatePostal("12345", "US").
      // Otherwise the download key wraps the given key.
      var plDownloadKey = PriceListKey.IsNullOrEmpty() ? PriceListDownloadKey.CreatePostal(PostalCode, _country) : new PriceListDownloadKey(PriceListKey);
      TinyMessenger.ITinyMessengerHub messenger = IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();

      // Subscribed before the download so progress reaches _priceListProgress. The finally block
      // releases the token on every exit path.
      var subscriptionToken = messenger.Subscribe<PriceListDownloadProgressMessage>(this.DownloadPriceListProgress);
      IPriceListDownloadManager priceListDownloadManager = IoCContainer.Instance.Resolve<IPriceListDownloadManager>();
      try
      {
        // This must run before _currentPriceListDownload is overwritten, because it inspects the
        // previous download's record.
        CancelCurrentDownloadIfNecessary(priceListDownloadManager, plDownloadKey);
        _currentPriceListDownload = new PriceListDownloadInfo { PLDownloadKey = plDownloadKey, IsUsingGps = isGpsDownload };

        NetworkingLogger.NetworkingStarted(NetworkCall.DownloadPriceList);
        if (PriceListKey.IsNullOrEmpty())
        {
          PricingLogger.RequestedPriceList(false);
          // The key the manager returns replaces the requested one, so completion and later
          // intents report the list actually fetched.
          PriceListKey = await priceListDownloadManager.DownloadPriceListByPostalCodeAsync(PostalCode, _country, _profileCode, downloadCheckAllCultures);
        }
        else
        {
          PricingLogger.RequestedPriceList(true);
          PriceListKey = await priceListDownloadManager.DownloadPriceListByKeyAsync(PriceListKey, _profileCode, downloadCheckAllCultures);
        }
        NetworkingLogger.NetworkingEnded(NetworkCall.DownloadPriceList, NetworkStatus.Completed);
        // Posted before the auto-load, so observers see the completion even if loading then
        // reports an error.
        this._priceListDownloadComplete.PostValue(PriceListKey?.ToString());
        // The load runs inside the try, so the download record is cleared only after loading
        // finishes.
        if (_autoLoadPricelist) await LoadPriceListAsync(PriceListKey);
      }
      catch (OperationCanceledException)
      {
        NetworkingLogger.NetworkingEnded(NetworkCall.DownloadPriceList, NetworkStatus.Failed);
        DownloadPriceListCancelled();
      }
      catch (NetworkTaskException e)
      {
        // An authorization failure only asks for login and returns without an error intent. The
        // finally block still runs.
        if (e.Error == NetworkTaskException.ErrorType.NotAuthorized)
        {
          NetworkingLogger.NetworkingEnded(NetworkCall.DownloadPriceList, NetworkStatus.NotAuthorized);
          this._loginRequired.PostValue(true);
          return;
        }

        // Other network errors build their message from the error and the display text of the
        // download key.
        var plType = plDownloadKey.ToDisplay();
        var errorMessage = NetworkTaskException.GetMessageForPricelistDownloadNetworkError(e, plType);
        DownloadPriceListError(errorMessage);
      }
      catch (SSLException sslEx)
      {
        NetworkingLogger.NetworkingEnded(NetworkCall.DownloadPriceList, NetworkStatus.Failed);
        DownloadPriceListCancelled();
      }
      catch (SocketTimeoutException)
      {
        NetworkingLogger.NetworkingEnded(NetworkCall.DownloadPriceList, NetworkStatus.Timeout);
        DownloadPriceListCancelled();
      }
      catch (css.LuceneSearchException e)
      {
        // Lucene search failures report the generic download-error text.
        DownloadPriceListError(Shared.Res.RS.TTL_PL_DOWNLOAD_ERROR);
      }
      finally
      {
        // Clears the record only if it still holds this download's key.
        RemovePriceListInfo(plDownloadKey);
        messenger.Unsubscribe<PriceListDownloadProgressMessage>(subscriptionToken);
      }
    }

    /// <summary>
    /// Uses the same test as IsPriceListCurrentlyDownloading. Only a recorded download that came
    /// from GPS is cancelled; a user-started one is left alone.
    /// </summary>
    private void CancelCurrentDownloadIfNecessary(IPriceListDownloadManager downloadManager, PriceListDownloadKey plDownloadKey)
    {
      var isDownloadingPriceList = _currentPriceListDownload != null && !downloadManager.IsPriceListCurrentlyDownloading(_currentPriceListDownload.PLDownloadKey);
      if (isDownloadingPriceList)
      {
        //If this is an auto query, cancel previous download
        //Otherwise if this was user initiated, need to notify them we won't start a new download
        if (_currentPriceListDownload.IsUsingGps)
        {
          // Kept so that DownloadPriceListCancelled can report the cancelled download as a GPS
          // one.
          _cancelledPriceListDownload = _currentPriceListDownload;
          downloadManager.CancelCurrentDownload(_currentPriceListDownload.PLDownloadKey);
          RemovePriceListInfo(plDownloadKey);
        }
      }
    }

    /// <summary>
    /// All five conditions must hold. hasPriceListKeys is true when PLKeyObj is null or empty, and
    /// any connection state other than NoInternet counts as connected.
    /// </summary>
    private bool ShouldAutoDownloadPriceList()
    {
      var hasPriceListKeys           = ModelManager.CurrentProjectModel.Pricing.PLKeyObj.IsNullOrEmpty();
      var pricingPreferenceEnabled   = Preferences.Instance.UseGPSPriceList;
      var hasNoLineItems             = ModelManager.CurrentProjectModel.EDPL.ED.EstimateDoc.TotalLineItems == 0;
      var isConnectedToNetwork       = NetworkConnectionState.Instance.HasDataConnection != NetworkConnectionStateBase.ConnectionFailure.NoInternet;
      var isLoggedIn                 = Preferences.Instance.IsLoggedIn;

      return hasPriceListKeys && pricingPreferenceEnabled && hasNoLineItems && isConnectedToNetwork && isLoggedIn;
    }

    /// <summary>
    /// Creates a new helper on each call, with this object as the listener. The returned task never
    /// completes on its own; only OnLocationUpdate or OnLocationUpdateFailed completes it.
    /// </summary>
    private Task<object> DownloadPriceListFromGPSInternalAsync()
    {
      _profileCode            = ModelManager.CurrentProjectModel.EstKey.ProfileCode;
      _locationProviderHelper = new LocationProviderHelper(android.App.Application.Context, this, 20000L);
      //provides GPS location update returning after 2 seconds, with minimum distance in 500 meters
      _locationProviderHelper.StartListening(2000, 500, 1);

      _locationTaskCompletionSource = new TaskCompletionSource<object>();
      return _locationTaskCompletionSource.Task;
    }

    private void StopListeningForLocationUpdate()
    {
      // Setting the helper to null makes a later call do nothing.
      _locationProviderHelper?.StopListening();
      _locationProviderHelper = null;
    }

    /// <summary>
    /// A null key gives a null key object. A currency conflict posts an error with a null title and
    /// skips loading. A request made while another load is flagged as running is dropped without
    /// any event.
    /// </summary>
    private async Task LoadPriceListAsync(PriceListKey plKey)
    {
      var plKeyObj = plKey == null ? null : new PriceListKeyObject(plKey, null, GlobalXm8StateWrapper.Xm8State);
      var pricing  = ModelManager.CurrentProjectModel.Pricing;
      string errorMessage;

      if (pricing.HasCurrencyConflict(plKeyObj, _isCheckPoint, out errorMessage))
      {
        _priceListLoadedError.PostValue((null, errorMessage));
      }
      else if (!_isLoadingPriceList.GetValue())
      {
        _isLoadingPriceList.PostValue(true);
        //await task here so show pricing can show loading spinner
        var (success, errorTitle, errorMsg) = await Task.Run(() => LoadPriceList(pricing, plKeyObj));
        OnPricelistLoaded(plKeyObj, success, errorTitle, errorMsg);
        _isLoadingPriceList.SetValue(false);
      }
    }

    private (bool success, string errorTitle, string errorMessage) LoadPriceList(Project.PricingModel pricing, PriceListKeyObject plKeyObj)
    {
      // The built PricingModel (145's) answers only whether the list loaded; a failure gets the general
      // could-not-load texts.
      bool loaded;
      // The checkpoint flag stored by the last DownloadPriceListAsync call decides which loader
      // runs.
      if (_isCheckPoint)
      {
        loaded = pricing.LoadCheckPointPriceList(plKeyObj);
      }
      else
      {
        loaded = pricing.LoadPriceList(plKeyObj);
      }
      // Any failure maps to the same fixed title and message resources.
      return loaded ? (true, null, null) : (false, Shared.Res.RS.ERROR_LOADING_PRICE_LIST, Shared.Res.RS.ERROR_UNABLE_TO_LOAD_PRICE_LIST);
    }

    private void OnPricelistLoaded(
      PriceListKeyObject plKeyObj,
      bool   success,
      string errorTitle,
      string errorMessage)
    {
      // Only non-checkpoint loads update the project list items, and they do so before the loaded
      // key is posted.
      if (success)
      {
        if (!_isCheckPoint)
          UpdateProjectDisplayItems(plKeyObj);
        _priceListLoaded.PostValue(plKeyObj.GetKey()?.ToString());
      }
      else
      {
        _priceListLoadedError.PostValue((errorTitle, errorMessage));
      }
    }


    private void DownloadPriceListCancelled()
    {
      var intent = new android.Content.Intent(PriceListDownloadCancelledAction);
      // False when no GPS download has been cancelled.
      intent.PutExtra(IsGpsPriceListDownloadKey, _cancelledPriceListDownload?.IsUsingGps??false);
      intent.PutExtra(PriceListKeyKey, PriceListKey?.ToString());
      this._priceListDownloadCancelled.PostValue(intent);
    }

    private void DownloadPriceListError(string errorMessage)
    {
      // Errors reuse the complete action. Only the extras and the event they are posted on
      // distinguish them from a completion.
      var intent = new android.Content.Intent(PriceListDownloadCompleteAction);
      intent.PutExtra(ErrorMessageKey, errorMessage);
      intent.PutExtra(PriceListKeyKey, PriceListKey?.ToString());
      this._priceListDownloadError.PostValue(intent);
    }

    /// <summary>
    /// Refreshes the price lists, then copies the key's name and culture onto each filtered project
    /// item whose estimate key compares equal to the current project's key. The cast requires every
    /// filtered item to be an EstimateProjectListDisplayItem.
    /// </summary>
    private void UpdateProjectDisplayItems(PriceListKeyObject plKeyObj)
    {
      ModelManager.CurrentProjectModel.Pricing.RefreshPriceLists();
      var projectListItems = new List<ProjectListItem>(ModelManager.LocalProjectListModel.FilteredItems.Select(info => ((EstimateProjectListDisplayItem)info).EstimateItem));
      foreach (var projItem in projectListItems)
      {
        if (projItem.ToKey().CompareEstKeys(ModelManager.CurrentProjectModel.EstKey) != 0)
          continue;

        var key = plKeyObj.GetKey();
        projItem.PriceListCode    = key?.Name;
        projItem.PriceListCulture = key?.Culture;
      }
    }

    /// <summary>
    /// Handler for the messenger subscription made in DownloadPriceListAsync. It forwards the
    /// progress value unchanged.
    /// </summary>
    private void DownloadPriceListProgress(TinyMessenger.GenericTinyMessage<float> message)
    {
      this._priceListProgress.PostValue(message.Content);
    }

    private void RemovePriceListInfo(PriceListDownloadKey plDownloadKey)
    {
      // Both keys are compared through ToKey().
      if (_currentPriceListDownload?.PLDownloadKey?.ToKey() == plDownloadKey?.ToKey())
      {
        _currentPriceListDownload = null;
      }
    }

    /// <summary>
    /// Listening stops first so that only one fix triggers a download. A resolved address starts a
    /// postal download with the GPS and auto-load flags set. The task source completes only after
    /// that download returns.
    /// </summary>
    public async void OnLocationUpdate(android.Locations.Location location)
    {
      StopListeningForLocationUpdate();
      var address = await GPSAddressUtil.GetCurrentAddressAsync(location);
      if (address != null)
      {
        await DownloadPriceListAsync(null, address.Postal, _profileCode, address.CountryType, false, true, true);
      }
      else
      {
        this._isGpsDisabled.PostValue(true);
      }
      _locationTaskCompletionSource?.TrySetResult(null);
    }

    /// <summary>
    /// Ends the attempt the same way a successful fix does, but reports GPS as disabled instead of
    /// downloading.
    /// </summary>
    public void OnLocationUpdateFailed(string errorMessage)
    {
      StopListeningForLocationUpdate();
      this._isGpsDisabled.PostValue(true);
      _locationTaskCompletionSource?.TrySetResult(null);
    }

    /// <summary>
    /// Pairs a download key with whether the download came from GPS.
    /// CancelCurrentDownloadIfNecessary uses this flag to decide whether to cancel.
    /// </summary>
    public class PriceListDownloadInfo
    {
      public PriceListDownloadKey PLDownloadKey;
      public bool IsUsingGps;
    }
  }
}
