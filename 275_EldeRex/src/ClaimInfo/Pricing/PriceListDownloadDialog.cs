/*
 * Shows download progress for a price list while the shared PriceListViewModel runs the download,
 * then reports the outcome to a listener. A static Create overload packs an operation code and its
 * parameters into the fragment's Arguments bundle. On first creation, Initialize reads them back
 * and starts either a download by key or postal code or a GPS-based one; the existing-download
 * operation starts nothing and only attaches to a running download. OnCreate subscribes to the
 * view model's completion, error, cancel, progress, GPS and login streams, and OnDestroy removes
 * those subscriptions. Each final event becomes a Finished call on the listener set through
 * SetListener, and with no listener set those events are ignored.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Java.Interop;
using Java.Lang;
using Shared.PriceListDownload;
using Jalterel.Core.Project;
using EldeRex.ClaimInfo.Pricing;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Utilities;
using Ixrerio.Interface.ITables;
using Shared.Res;
using EldeRex.AndroidShared;

namespace EldeRex.ClaimInfo.Pricing
{
    public class PriceListDownloadDialog : XactProgressDialogFragment
    {
        /// <summary>
        /// Outcome passed to the listener's Finished: Success comes from completion, and the other
        /// values come from the matching error, cancel, login and GPS events.
        /// </summary>
        public enum DownloadResult
        {
            Success,
            Error,
            Cancelled,
            LoginRequired,
            GPSDisabled
        }

        /// <summary>
        /// Keys for the Arguments bundle; PriceListKeyKey is also the intent extra name read back
        /// from cancel and error events.
        /// </summary>
        public const string PriceListOperationKey = "PriceListOperation";
        public const string PriceListKeyKey = "PriceListKey";
        public const string PostalCodeKey = "PostalCode";
        public const string ProfileCodeKey = "ProfileCode";
        public const string CountryKey = "Country";
        public const string IsCheckPointKey = "IsCheckPoint";
        /// <summary>
        /// Holds the status text saved in OnSaveInstanceState so a recreated dialog can show it
        /// again.
        /// </summary>
        const string ProgressTextKey = "ProgressText";

        /// <summary>
        /// Operation codes stored under PriceListOperationKey and sent back to the listener; login
        /// and GPS results carry NoOperation because they are not tied to one download kind.
        /// </summary>
        public const int NoOperation = -1;
        public const int DownloadPriceList = 0;
        public const int DownloadPriceListFromGPS = 1;
        public const int ExistingDownload = 2;

        /// <summary>
        /// Filled from the arguments on first creation, or from the view model on the first
        /// progress event, and used to build the progress label.
        /// </summary>
        IPriceListDownloadDialogListener _listener;
        PriceListViewModel _priceListViewModel;
        PriceListKey _priceListKey;
        string _postalCode;

        /// <summary>
        /// Parameters travel through Arguments, not the constructor, because Android recreates
        /// fragments with the parameterless constructor and restores only the Arguments bundle.
        /// </summary>
        public PriceListDownloadDialog() : base(RS.PRICE_LISTS)
        { }

        /// <summary>
        /// The key is stored as its string form (null when plKey is null), and Initialize turns it
        /// back into a key with PriceListKey.CreateFromString; the country is stored as its int
        /// value.
        /// </summary>
        public static PriceListDownloadDialog Create(PriceListKey plKey, string postalCode, string profileCode, CountryType countryType, bool isCheckPoint)
        {
            var dlg = new PriceListDownloadDialog();
            var args = new Bundle();
            args.PutInt(PriceListOperationKey, DownloadPriceList);
            args.PutString(PriceListKeyKey, plKey?.ToString());
            args.PutString(PostalCodeKey, postalCode);
            args.PutString(ProfileCodeKey, profileCode);
            args.PutInt(CountryKey, (int)countryType);
            args.PutBoolean(IsCheckPointKey, isCheckPoint);
            dlg.Arguments = args;

            return dlg;
        }

        /// <summary>
        /// Only the profile code is stored; the view model's AutoGpsDownload finds the location
        /// itself.
        /// </summary>
        public static PriceListDownloadDialog Create(string profileCode)
        {
            var dlg = new PriceListDownloadDialog();
            var args = new Bundle();
            args.PutInt(PriceListOperationKey, DownloadPriceListFromGPS);
            args.PutString(ProfileCodeKey, profileCode);
            dlg.Arguments = args;

            return dlg;
        }

        /// <summary>
        /// No parameters are stored, and Initialize starts nothing for this operation, so the
        /// dialog only shows progress for a download already running in the view model.
        /// </summary>
        public static PriceListDownloadDialog Create()
        {
            var dlg = new PriceListDownloadDialog();
            var args = new Bundle();
            args.PutInt(PriceListOperationKey, ExistingDownload);
            dlg.Arguments = args;

            return dlg;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The view model is taken from the host activity, so this dialog observes the same
            // download state that the activity's other code uses.
            _priceListViewModel = Activity.GetViewModel<PriceListViewModel>();

            // Each observer is bound to this fragment as lifecycle owner, and OnDestroy removes
            // it.
            _priceListViewModel.PriceListDownloadComplete.Observe(this, HandlePriceListDownloadComplete);
            _priceListViewModel.PriceListDownloadError.Observe(this, PriceListDownloadError);
            _priceListViewModel.PriceListDownloadCancelled.Observe(this, HandlePriceListDownloadCancelled);
            _priceListViewModel.PriceListProgress.Observe(this, PriceListDownloadProgress);
            _priceListViewModel.IsGpsDisabled.Observe(this, GPSDisabled);
            _priceListViewModel.LoginRequired.Observe(this, LoginRequired);
        }

        public override void OnDestroy()
        {
            _priceListViewModel.PriceListDownloadComplete.RemoveObservers(this);
            _priceListViewModel.PriceListDownloadError.RemoveObservers(this);
            _priceListViewModel.PriceListDownloadCancelled.RemoveObservers(this);
            _priceListViewModel.PriceListProgress.RemoveObservers(this);
            _priceListViewModel.IsGpsDisabled.RemoveObservers(this);
            _priceListViewModel.LoginRequired.RemoveObservers(this);
            base.OnDestroy();
        }

        public void SetListener(IPriceListDownloadDialogListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Starts a download only when savedInstanceState is null. On recreation the running
        /// download continues, so the dialog switches to a determinate bar and restores the saved
        /// status text. ExistingDownload on first creation matches neither branch and keeps the
        /// base dialog's initial state.
        /// </summary>
        public override void Initialize(Bundle savedInstanceState, View view)
        {
            base.Initialize(savedInstanceState, view);

            int operation = Arguments.GetInt(PriceListOperationKey);

            // With Cancelable false, back presses and outside taps do not close the dialog, so it
            // closes only when the listener dismisses it.
            Cancelable = false;
            if (savedInstanceState == null)
            {
                if (operation == DownloadPriceList)
                {
                    UpdateStatus(RS.INITIALIZING);
                    Style = ProgressStyle.IndeterminateBar;
                    _priceListKey = PriceListKey.CreateFromString(Arguments.GetString(PriceListKeyKey));
                    _postalCode = Arguments.GetString(PostalCodeKey);
                    var profileCode = Arguments.GetString(ProfileCodeKey);
                    var countryType = (CountryType)Arguments.GetInt(CountryKey);

                    // IsCheckPoint defaults to false when the key is absent.
                    DownloadPriceListInternal(_priceListKey, _postalCode, profileCode, countryType, Arguments.GetBoolean(IsCheckPointKey, false));
                    return;
                }

                if (operation == DownloadPriceListFromGPS)
                {
                    UpdateStatus(RS.INITIALIZING);
                    Style = ProgressStyle.IndeterminateBar;
                    var profileCode = Arguments.GetString(ProfileCodeKey);

                    DownloadPriceListFromGPSInternal(profileCode);
                    return;
                }
            }
            else
            {
                Style = ProgressStyle.DeterminateBar;
                UpdateStatus(savedInstanceState.GetString(ProgressTextKey));
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString(ProgressTextKey, GetStatus());

            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// The task is awaited here and not by the caller. Results reach the dialog through the
        /// observers set up in OnCreate, not through this method.
        /// </summary>
        private async void DownloadPriceListInternal(PriceListKey plKey, string postalCode, string profileCode, CountryType countryType, bool isCheckPoint)
        {
            await _priceListViewModel.DownloadPriceListAsync(plKey, postalCode, profileCode, countryType, isCheckPoint, false, true, true);
        }

        private void DownloadPriceListFromGPSInternal(string profileCode)
        {
            _priceListViewModel.AutoGpsDownload(profileCode);
        }

        /// <summary>
        /// The operation is always reported as DownloadPriceList, even when the download was
        /// started by GPS.
        /// </summary>
        private void HandlePriceListDownloadComplete(string plKey)
        {
            if (_listener != null)
            {
                _priceListKey = PriceListKey.CreateFromString(plKey);
                _listener.Finished(this, DownloadPriceList, DownloadResult.Success, _priceListKey, string.Empty);
            }
        }

        /// <summary>
        /// Progress arrives as a fraction. For example, 0.425 becomes 42.5 and is cast to 42, and
        /// values above 1 are capped at 100. The label is the key's display text, or the postal
        /// code when there is no key, then a newline, then "42% " and the completed text. If that
        /// text is empty, the newline is left out. Missing key or postal code values are taken from
        /// the view model so GPS and existing downloads also get a label.
        /// </summary>
        private void PriceListDownloadProgress(float progress)
        {
            Style = ProgressStyle.DeterminateBar;

            _priceListKey = _priceListKey ?? _priceListViewModel.PriceListKey;
            _postalCode = _postalCode ?? _priceListViewModel.PostalCode;

            var progressInt = (int)Java.Lang.Math.Min(progress * 100.0f, 100.0f);
            var displayString = _priceListKey == null ? _postalCode : _priceListKey.ToDisplay();
            var separator = string.IsNullOrEmpty(displayString) ? string.Empty : "\n";
            this.Progress = progressInt;
            UpdateStatus(displayString + separator + progressInt + "% " + RS.COMPLETED);
        }

        /// <summary>
        /// A GPS cancel is reported as DownloadPriceListFromGPS, and the helper does not dismiss
        /// the dialog for that case; any other cancel is reported as DownloadPriceList.
        /// </summary>
        private void HandlePriceListDownloadCancelled(Intent intent)
        {
            if (_listener != null)
            {
                var isGpsPriceListDownload = intent.GetBooleanExtra("IsGpsPriceListDownload", false);
                _priceListKey = PriceListKey.CreateFromString(intent.GetStringExtra(PriceListKeyKey));
                _listener.Finished(this, isGpsPriceListDownload ? DownloadPriceListFromGPS : DownloadPriceList, DownloadResult.Cancelled, _priceListKey, RS.ERROR_SERVER_RESPONSE);
            }
        }

        /// <summary>
        /// The error text comes from the intent's "ErrorMessage" extra and is passed to the
        /// listener unchanged.
        /// </summary>
        private void PriceListDownloadError(Intent intent)
        {
            var message = intent.GetStringExtra("ErrorMessage");
            _priceListKey = PriceListKey.CreateFromString(intent.GetStringExtra(PriceListKeyKey));
            _listener?.Finished(this, DownloadPriceList, DownloadResult.Error, _priceListKey, message);
        }

        /// <summary>
        /// Only a true value is reported; false does nothing.
        /// </summary>
        private void LoginRequired(bool isRequired)
        {
            if (_listener != null & isRequired)
            {
                _listener.Finished(this, NoOperation, DownloadResult.LoginRequired, null, string.Empty);
            }
        }

        /// <summary>
        /// Only a true value is reported; false leaves the dialog unchanged.
        /// </summary>
        private void GPSDisabled(bool isDisabled)
        {
            if (isDisabled)
            {
                _listener?.Finished(this, NoOperation, DownloadResult.GPSDisabled, null, string.Empty);
            }
        }
    }
}
