/*
 * Drives price list selection, request and download for the current project through dialogs shown
 * on the host's FragmentManager. Public entry points read the project model and choose the next
 * dialog: a missing-price-list prompt, the selection list, the request form, a switch
 * confirmation, or a PriceListDownloadDialog. The class implements those dialogs' listener
 * interfaces, so their Finished callbacks come back here and lead to the next step, for example
 * from selection to request or download, and from download result to dismissal and a message.
 * Dialogs are found again by tag, and SetupObserversAndListeners reattaches this object to any
 * that survive a recreation and subscribes to the view model's loading and load-error streams.
 * Dispose releases those references and subscriptions.
 */
using Android.App;
using Android.Arch.Lifecycle;
using Android.Content;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Core.Interface.ITables;
using Shared.Abstracts;
using Shared.Data;
using Shared.IoC;
using Shared.Models;
using Shared.PriceListDownload;
using Shared.Util;
using Shared.Res;
using Shared.Xm8Operations;
using Jalterel.Core.Project;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Login;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using AvailableEnum = Jalterel.Core.Project.AvailableEnum;

namespace EldeRex.ClaimInfo.Pricing
{
    /// <summary>
    /// Deriving from Java.Lang.Object lets this C# object be passed to Android as a Java listener,
    /// for example as the OK button listener in ShowMessageDialog.
    /// </summary>
    public class PriceListHelper : Java.Lang.Object, IPriceListDownloadDialogListener, IDialogInterfaceOnClickListener, IRepriceItemsDialogListener, IRequestPriceListDialogListener, ISelectPriceListDialogListener
    {
        /// <summary>
        /// Each tag is used both to show a dialog and to find it again later, so the two uses must
        /// stay identical. PriceListDownloadDialogTag is also checked by IsDownloadDialogShowing
        /// and dismissed when loading ends.
        /// </summary>
        private const string SelectPriceListDialogTag = "SelectPriceListDialog";
        private const string RequestPriceListDialogTag = "RequestPriceListDialog";
        private const string PriceListDownloadDialogTag = "PriceListDownloadDialog";
        private const string LoadingPricelistProgressDialogTag = "LoadingPricelistProgressDialog";
        private const string PriceListMissingDialogTag = "PriceListMissingDialogTag";
        private const string CheckForRepriceItemsDialogTag = "CheckForRepriceItemsDialogTag";
        private const string RepriceItemsDialogTag = "RepriceItemsDialog";
        private const string UseDataPlanDialogTag = "UseDataPlanDialog";
        private const string SwitchPriceListTag = "SwitchDialog";

        /// <summary>
        /// The lifecycle owner scopes the view model observers; the fragment manager, context and
        /// view model are set to null in Dispose.
        /// </summary>
        private readonly ILifecycleOwner _lifecycleOwner;
        private FragmentManager _fragmentManager;
        private Context _context;
        private PriceListViewModel _viewModel;

        public PriceListHelper(ILifecycleOwner lifecycleOwner, FragmentManager fragmentManager, Context context, PriceListViewModel viewModel)
        {
            _lifecycleOwner = lifecycleOwner;
            _fragmentManager = fragmentManager;
            _context = context;
            _viewModel = viewModel;
        }

        /// <summary>
        /// Call this after constructing the helper, including after recreation. Restored dialog
        /// fragments come back with a null listener, so without this their results would be
        /// dropped.
        /// </summary>
        public void SetupObserversAndListeners()
        {
            _viewModel.IsLoadingPriceList.Observe(_lifecycleOwner, HandleIsLoadingPriceList);
            _viewModel.PriceListLoadedError.Observe(_lifecycleOwner, HandlePriceListLoadedError);

            if (_fragmentManager.FindFragmentByTag(SelectPriceListDialogTag) is SelectPriceListDialog selectDialog)
                selectDialog.SetListener(this);

            if (_fragmentManager.FindFragmentByTag(RequestPriceListDialogTag) is RequestPriceListDialog requestDialog)
                requestDialog.SetListener(this);

            if (_fragmentManager.FindFragmentByTag(PriceListDownloadDialogTag) is PriceListDownloadDialog downloadDialog)
                downloadDialog.SetListener(this);
        }

        /// <summary>
        /// Returns true when it has started a UI step and false when a price list exists and is
        /// fully downloaded. The existence check comes first because the key is read from the price
        /// list data.
        /// </summary>
        public bool HandlePriceListSelectionIfNeeded()
        {
            var priceListManager = IoCContainer.Instance.Resolve<IPriceListDownloadManager>();
            var edpl = ModelManager.CurrentProjectModel.EDPL;

            if (!edpl.PLExists())
            {
                var dlg = XactMessageDialogFragment.CreateDismissing(RS.LBL_NO_PRICE_LIST_SELECTED, RS.SELECT_PRICELIST_NOW,
                        RS.OK, RS.CANCEL, null, null, true);

                dlg.OnPositiveButton = (bundle) =>
                {
                    OnPriceListMissingDialogConfirm();
                };

                dlg.Show(_fragmentManager, PriceListMissingDialogTag);

                return true;
            }

            // A null key skips the download check, so the method returns false.
            var plKey = edpl.ED.PLKeyObj.GetKey();
            if (plKey != null && !priceListManager.IsPriceListFullyDownloaded(plKey))
            {
                var profileCode = ModelManager.CurrentProjectModel.EstKey.ProfileCode;
                // No postal code and an unknown country, so the download is driven by the key
                // alone.
                DownloadPriceList(plKey, null, profileCode, CountryType.Unknown, false);
                return true;
            }

            return false;
        }

        public bool IsDownloadDialogShowing => _fragmentManager?.FindFragmentByTag(PriceListDownloadDialogTag) != null;

        /// <summary>
        /// If the view model is already downloading and no download dialog is shown, a progress
        /// dialog is attached to that download instead of offering a new choice. Otherwise the list
        /// is shown when the project has price list keys or the user cannot request data from XNet,
        /// and the request form is shown in any other case.
        /// </summary>
        public void SelectPriceList(bool isCheckPoint)
        {
            if (_viewModel.IsPriceListCurrentlyDownloading && !IsDownloadDialogShowing)
            {
                ConnectToExistingDownload();
                return;
            }

            if (ModelManager.CurrentProjectModel.Pricing.PriceListsKeys.Count > 0 || !UserRightsUtil.CanRequestDataFromXNet)
                ShowSelectPriceListDialog(isCheckPoint);
            else
            {
                var dlg = RequestPriceListDialog.Create(isCheckPoint);
                dlg.SetListener(this);
                dlg.Show(_fragmentManager, RequestPriceListDialogTag);
            }
        }


        /// <summary>
        /// Does nothing when the intent carries no postal code. Without a current price list, it
        /// downloads by postal code without asking. With one, it looks up the price list code for
        /// the postal code and asks before switching only when the result is non-empty and differs
        /// from the current code.
        /// </summary>
        public async void PostalCodeChangeAsync(Intent intent)
        {
            var postalCode = intent.GetStringExtra(PriceListDownloadDialog.PostalCodeKey);
            var countryType = (CountryType)intent.GetIntExtra(PriceListDownloadDialog.CountryKey, 1);
            var currentPriceListCode = ModelManager.CurrentProjectModel.Pricing.PLKeyObj.GetName();
            var isCheckPoint = intent.GetBooleanExtra("CheckPoint", false);

            if (string.IsNullOrEmpty(postalCode))
                return;

            if (string.IsNullOrEmpty(currentPriceListCode))
            {
                DownloadPriceList(null, postalCode, ModelManager.CurrentProjectModel.EstKey.ProfileCode, countryType, isCheckPoint);
                return;
            }

            // The ISO country code is found by turning the country type into its full name and
            // then into its code.
            var country = CountryModel.GetIsoCodeFromFullCountryName(CountryModel.GetFullCountryName(countryType));
            var newPriceListCode = await PriceListModel.PostalCodeToPriceListCodeAsync(postalCode, country, ModelManager.CurrentProjectModel.EstKey.ProfileCode);
            // This is checked after the await because Dispose may have cleared the fragment
            // manager while the lookup was running.
            if (_fragmentManager == null)
                return;


            if (!string.IsNullOrEmpty(newPriceListCode) && currentPriceListCode != newPriceListCode)
            {
                var dlg = XactMessageDialogFragment.CreateDismissing(RS.LBL_NEW_PRICE_LIST, RS.MSG_CONFIRM_SWITCH_PRICE_LIST,
                                RS.BTN_YES, RS.BTN_NO, null, null, true);
                dlg.OnPositiveButton = (bundle) =>
                {
                    DownloadPriceList(null, postalCode, ModelManager.CurrentProjectModel.EstKey.ProfileCode, countryType,
                        isCheckPoint);
                };

                dlg.Show(_fragmentManager, SwitchPriceListTag);
            }
        }

        /// <summary>
        /// Asks only when the estimate has priced items. Yes opens RepriceItemsDialog, whose
        /// Finished callback saves the estimate. Showing with state loss allowed lets the prompt
        /// appear even after the host has saved its state.
        /// </summary>
        public void CheckForReprice()
        {
            if (ModelManager.CurrentProjectModel.Pricing.HasItems)
            {
                var dlg = XactMessageDialogFragment.CreateDismissing(RS.REPRICE_ITEMS, RS.MSG_PL_CHANGED,
                    RS.YES, RS.NO, null, null, true);

                dlg.OnPositiveButton = (bundle) =>
                {
                    OnRepriceQueryDialogClick();
                };

                DialogFragmentPresenter.ShowAllowingStateLoss(_fragmentManager, CheckForRepriceItemsDialogTag, dlg, true);
            }
        }

        /// <summary>
        /// The positive-button lambda is not restored with a recreated dialog, so this sets it
        /// again on a surviving missing-price-list prompt.
        /// </summary>
        public void FixPriceListMissingDialogIfNeeded()
        {
            if (_fragmentManager.FindFragmentByTag(PriceListMissingDialogTag) is XactMessageDialogFragment dlg)
            {
                dlg.OnPositiveButton = (bundle) =>
                {
                    OnPriceListMissingDialogConfirm();
                };
            }
        }

        private void ConnectToExistingDownload()
        {
            var dlg = PriceListDownloadDialog.Create();
            dlg.SetListener(this);
            dlg.Show(_fragmentManager, PriceListDownloadDialogTag);
        }

        /// <summary>
        /// Does nothing when a selection dialog with this tag already exists, so repeated calls do
        /// not stack dialogs.
        /// </summary>
        private void ShowSelectPriceListDialog(bool isCheckPoint)
        {
            var dlg = _fragmentManager.FindFragmentByTag(SelectPriceListDialogTag) as SelectPriceListDialog;

            if (dlg == null)
            {
                dlg = SelectPriceListDialog.Create(RS.PRICE_LISTS, isCheckPoint);
                dlg.SetListener(this);
                dlg.Show(_fragmentManager, SelectPriceListDialogTag);
            }
        }

        /// <summary>
        /// Acts only when the context is a BaseEditProjectActivity and does nothing otherwise.
        /// </summary>
        private void OnPriceListMissingDialogConfirm()
        {
            if (_context is BaseEditProjectActivity editProjectActivity)
            {
                // The pricing page when the drawer offers it (its Pricing flag, as NavDrawerLoader.ShowPricing asks).
                string selectedTag = GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.Pricing)
                    ? "PricingFragment" : "EldeRex.insuredinfo.RequiredInfoFragment";
                editProjectActivity.SelectFragmentNavItem(selectedTag);
            }
        }

        /// <summary>
        /// Each new download dialog is created here, with its listener set before it is shown under
        /// the shared tag.
        /// </summary>
        private void DownloadPriceList(PriceListKey plKey, string postalCode, string profileCode, CountryType countryType, bool isCheckPoint)
        {
            var dlg = PriceListDownloadDialog.Create(plKey, postalCode, profileCode, countryType, isCheckPoint);
            dlg.SetListener(this);
            DialogFragmentPresenter.ShowAllowingStateLoss(_fragmentManager, PriceListDownloadDialogTag, dlg, true);
        }

        /// <summary>
        /// When loading starts, the spinner is shown once; the tag check stops a second one from
        /// stacking. When loading ends, both the spinner and any download dialog are dismissed,
        /// including one kept open after a GPS cancel.
        /// </summary>
        private void HandleIsLoadingPriceList(bool isLoading)
        {
            if (isLoading)
            {
                if (_fragmentManager.FindFragmentByTag(LoadingPricelistProgressDialogTag) == null)
                {
                    var loadPriceListDlg = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel,
                        RS.LOADING_PRICE_LIST, 0, false);

                    DialogFragmentPresenter.ShowAllowingStateLoss(_fragmentManager, LoadingPricelistProgressDialogTag, loadPriceListDlg, true);
                }
            }
            else
            {
                DialogFragmentPresenter.DismissAllowingStateLoss(_fragmentManager, LoadingPricelistProgressDialogTag);
                DialogFragmentPresenter.DismissAllowingStateLoss(_fragmentManager, PriceListDownloadDialogTag);
            }
        }

        private void HandlePriceListLoadedError((string title, string message) error)
        {
            ShowMessageDialog(error.title, error.message);
        }

        private void OnRepriceQueryDialogClick()
        {
            RepriceItemsDialog.Create(this).Show(_fragmentManager, RepriceItemsDialogTag);
        }

        /// <summary>
        /// The title is set only when it is non-empty. The OK button uses this object as its
        /// listener, so OnClick dismisses the dialog.
        /// </summary>
        private void ShowMessageDialog(string title, string message)
        {
            var builder = new AlertDialog.Builder(_context);
            if (!string.IsNullOrEmpty(title))
                builder.SetTitle(title);

            builder.SetMessage(message);
            builder.SetPositiveButton(RS.OK, this);

            var dialog = (Dialog)builder.Create();
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.Show();
        }

        /// <summary>
        /// Used only for a price list that is already fully downloaded, so it calls the view model
        /// directly without showing a download dialog; no postal code, profile or country is
        /// passed.
        /// </summary>
        private async void ChangePriceList(PriceListKey plKey, bool isCheckPointPriceList)
        {
            await _viewModel.DownloadPriceListAsync(plKey, null, null, CountryType.Unknown, isCheckPointPriceList, false, true, false);
        }

        /// <summary>
        /// Both totals are formatted with double.ToString, which uses the current culture.
        /// </summary>
        private void ShowRepriceTotalDialog(string beforeTotal, string afterTotal)
        {
            var totalItemsRepriced = RS.MSG_REPRICE_FINISHED(beforeTotal, afterTotal);
            UiDisplayUtil.MakeCenteredToast(_context, totalItemsRepriced, ToastLength.Long).Show();
        }

        /// <summary>
        /// True only when the connection state reports no failure.
        /// </summary>
        private bool HasInternetConnection()
        {
            return NetworkConnectionState.Instance.HasDataConnection == NetworkConnectionStateBase.ConnectionFailure.None;
        }

        /// <summary>
        /// The dialog is dismissed in every case except a GPS cancel. Error replaces the message
        /// with the no-network text when the connection is gone and shows it in a message dialog.
        /// LoginRequired marks the user logged out, shows a toast and opens the login wizard. A
        /// non-GPS cancel shows its message as a short toast. Success and GPSDisabled only dismiss.
        /// For example, a GPS cancel leaves the dialog open and shows nothing.
        /// </summary>
        public void Finished(PriceListDownloadDialog dlg, int operation, PriceListDownloadDialog.DownloadResult action, PriceListKey plKey, string message)
        {
            bool cancelBecauseGPSDownload = action == PriceListDownloadDialog.DownloadResult.Cancelled && operation == PriceListDownloadDialog.DownloadPriceListFromGPS;
            if (!cancelBecauseGPSDownload)
                dlg.DismissAllowingStateLoss();

            if (action == PriceListDownloadDialog.DownloadResult.Error)
            {
                if (!HasInternetConnection()) //if their internet connection dropped they are able to get RS.ERROR_NO_NETWORK instead.
                    message = RS.ERROR_NO_NETWORK;

                ShowMessageDialog(null, message);
                return;
            }

            if (action == PriceListDownloadDialog.DownloadResult.LoginRequired)
            {
                Preferences.Instance.IsLoggedIn = false;
                UiDisplayUtil.MakeCenteredToast(_context, RS.LOGIN_REQUIRED, ToastLength.Long).Show();
                _context.StartActivity(new Intent(_context, typeof(LoginWizardActivity)));
                return;
            }

            if (action == PriceListDownloadDialog.DownloadResult.Cancelled && !cancelBecauseGPSDownload)
            {
                UiDisplayUtil.MakeCenteredToast(_context, message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Handles the OK button of dialogs built in ShowMessageDialog.
        /// </summary>
        public void OnClick(IDialogInterface dialog, int which)
        {
            dialog.Dismiss();
        }

        /// <summary>
        /// The estimate is saved through Xm8EstimateOperations before the before-and-after totals
        /// are shown as a toast.
        /// </summary>
        public void Finished(RepriceItemsDialog dlg, int totalItemsRepriced, double beforeTotal, double afterTotal)
        {
            dlg.DismissAllowingStateLoss();
            var xm8Op = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
            xm8Op.SaveEstimate(ModelManager.CurrentProjectModel.EstimateData);
            ShowRepriceTotalDialog(beforeTotal.ToString(), afterTotal.ToString());
        }

        /// <summary>
        /// Returns right after dismissing when Dispose has already cleared the context. When a
        /// Wi-Fi bypass is needed, the download waits for the user to confirm in a prompt.
        /// </summary>
        public void Finished(RequestPriceListDialog dlg, RequestPriceListDialogData data)
        {
            dlg.DismissAllowingStateLoss();
            if (_context == null)
                return;

            if (NetworkConnectionState.Instance.WifiBypassNeeded())
            {
                var dialog = XactMessageDialogFragment.CreateDismissing(RS.NETWORK, RS.WIFI_SYNC_ONLY_IS_ON_BYPASS_QUESTION,
                    RS.OK, RS.CANCEL, null, null, true);

                // A key is built only for a request by price list code that has a non-empty code;
                // otherwise plKey stays null.
                string priceListCode = data.IsByPriceListCode ? data.PriceListCode : null;
                var plKey = string.IsNullOrEmpty(priceListCode) ? null
                    : new PriceListKey(((ICoreState)GlobalXm8StateWrapper.Xm8State).Instance, priceListCode, null);

                dialog.OnPositiveButton = (bundle) =>
                {
                    DownloadPriceList(plKey, data.PostalCode, ModelManager.CurrentProjectModel.EstKey.ProfileCode, data.CountryType, data.IsCheckPoint);
                };
                dialog.Show(_fragmentManager, UseDataPlanDialogTag);
                return;
            }

            // With no data connection, an error message is shown and no download starts.
            if (!HasInternetConnection())
            {
                ShowMessageDialog(null, RS.ERROR_NO_NETWORK);
                return;
            }

            // Exactly one search input is sent. A request by code sends a key and a null postal
            // code, and a request by postal code sends the postal code and a null key. The key is
            // built from the current core state's Instance.
            var priceListCode2 = data.IsByPriceListCode ? data.PriceListCode : null;
            var postalCode2 = data.IsByPriceListCode ? null : data.PostalCode;
            var plKey2 = string.IsNullOrEmpty(priceListCode2) ? null :
                new PriceListKey(((ICoreState)GlobalXm8StateWrapper.Xm8State).Instance, priceListCode2, null);
            DownloadPriceList(plKey2, postalCode2, ModelManager.CurrentProjectModel.EstKey.ProfileCode, data.CountryType, data.IsCheckPoint);
        }

        /// <summary>
        /// RequestedPriceList opens the request form instead. Otherwise the chosen key is compared
        /// with the current checkpoint or regular key, and equal keys need no action. A different
        /// key that is not fully downloaded gets a download dialog; a fully downloaded one is
        /// switched to directly.
        /// </summary>
        public void Finished(SelectPriceListDialog dlg, SelectPriceListDialog.SelectionResult action, PriceListKey plKey, bool isCheckPointPriceList)
        {
            dlg.DismissAllowingStateLoss();

            if (action == SelectPriceListDialog.SelectionResult.RequestedPriceList)
            {
                var requestDlg = RequestPriceListDialog.Create(isCheckPointPriceList);
                requestDlg.SetListener(this);
                requestDlg.Show(_fragmentManager, RequestPriceListDialogTag);
                return;
            }

            var pricingModel = ModelManager.CurrentProjectModel.Pricing;
            if (PriceListDataExtensions.CompareKeys(isCheckPointPriceList ? pricingModel.ChkPntPLKeyObj : pricingModel.PLKeyObj, plKey) != 0)
            {
                var priceListManager = IoCContainer.Instance.Resolve<IPriceListDownloadManager>();

                if (!priceListManager.IsPriceListFullyDownloaded(plKey))
                {
                    DownloadPriceList(plKey, null, ModelManager.CurrentProjectModel.EstKey.ProfileCode, CountryType.Unknown, isCheckPointPriceList);
                }
                else
                {
                    ChangePriceList(plKey, isCheckPointPriceList);
                }
            }
        }

        /// <summary>
        /// After this runs, the fragment manager, context and view model are null, so the helper
        /// must not be used again. The removed observers are the two added in
        /// SetupObserversAndListeners.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            _fragmentManager = null;
            _context = null;

            _viewModel.IsLoadingPriceList.RemoveObservers(_lifecycleOwner);
            _viewModel.PriceListLoadedError.RemoveObservers(_lifecycleOwner);
            _viewModel = null;
        }
    }
}
