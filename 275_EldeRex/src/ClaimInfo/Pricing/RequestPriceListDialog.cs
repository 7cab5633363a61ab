/*
 * Collects a price list request, either by country and postal code or by price list code, and
 * hands it to a listener. Initialize builds the form from the checkpoint flag in Arguments and
 * from Preferences. The checkbox switches which fields are shown and saves that choice. The
 * spinner callback tracks the chosen country and switches the postal code keyboard to match. On
 * the positive button the input is packed into RequestPriceListDialogData, the view model fetched
 * in OnCreate checks whether that list is already downloaded, and the listener is called only when
 * it is not; OnPause keeps typed text so a later Initialize on the same instance can put it back.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Shared.Models;
using EldeRex.ClaimInfo.Pricing;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;

namespace EldeRex.ClaimInfo.Pricing
{
    public class RequestPriceListDialog : XactDialogFragment, VelroFenCheckBoxListener, VelroFenSpinnerListener
    {
        public const string IsCheckPointKey = "IsCheckPoint";
        public const string CurrentPostalCodeKey = "CurrentPostalCode";
        public const string CurrentPriceListCodeKey = "CurrentPriceListCode";
        private const string CheckIfPriceListIsAlreadyDownloadedDialogTag = "CheckIfPriceListIsAlreadyDownloadedDialogTag";

        private XactCheckBox _chkRequestByPriceListCode;
        private XactSpinner _spnCountries;
        private XactEditText _editPostalCode;
        private XactEditText _editPriceListCode;

        private PriceListViewModel _priceListViewModel;
        private bool _isCheckPoint;
        private string _selectedCountry;
        private string _postalCode;
        private string _priceListCode;
        private IRequestPriceListDialogListener _listener;

        public RequestPriceListDialog()
            : base(Resource.Layout.RequestPriceList, RS.REQUEST_PRICE_LIST, RS.BTN_REQUEST_PRICE_LIST, RS.CANCEL)
        {
        }

        /// <summary>
        /// Stores the checkpoint flag in the argument bundle, where Initialize reads it back; the
        /// flag is passed unchanged into the request data.
        /// </summary>
        public static RequestPriceListDialog Create(bool isCheckPoint)
        {
            var fragment = new RequestPriceListDialog();
            var args = new Bundle();
            args.PutBoolean(IsCheckPointKey, isCheckPoint);
            fragment.Arguments = args;
            return fragment;
        }

        /// <summary>
        /// The listener lives only in a field, not in Arguments, so an instance re-created by the
        /// framework has none until this is called again; with no listener, filled-in input is
        /// neither checked nor sent.
        /// </summary>
        public void SetListener(IRequestPriceListDialogListener listener)
        {
            _listener = listener;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            // Back presses and outside taps cannot close the dialog, so it stays up while the
            // download check runs.
            Cancelable = false;

            _isCheckPoint = Arguments.GetBoolean(IsCheckPointKey);

            // The positive button does not close the dialog by itself, which lets OnPositiveButton
            // leave it open after a validation toast or an already-downloaded toast.
            DismissOnPositiveButton = false;

            _chkRequestByPriceListCode = view.FindViewById<XactCheckBox>(Resource.Id.chk_Request_By_Price_List_Code);
            _chkRequestByPriceListCode.SetListener(this);
            _chkRequestByPriceListCode.Text = RS.LBL_REQUEST_PL_BY_NAME;
            // The checkbox starts from the stored preference, so the mode the user last chose is
            // reused.
            _chkRequestByPriceListCode.Checked = Preferences.Instance.RequestPriceListByName;

            _spnCountries = view.FindViewById<XactSpinner>(Resource.Id.spn_RequestPriceList_Countries);
            _spnCountries.SetListener(this);
            _spnCountries.Title = RS.LBL_ADDR_COUNTRY;

            var requestPriceListModel = new RequestPriceListModel();
            // Region 2 limits the spinner to two fixed countries and defaults to the first of
            // them; any other region takes its country list from RequestPriceListModel.
            var isCAEstimate = Preferences.Instance.ApplicationRegion == 2;

            if (isCAEstimate)
            {
                var countryOptions = new System.Collections.Generic.List<string>
                {
                    RS.COUNTRY_AUSTRALIA,
                    RS.COUNTRY_NEWZEALAND
                };
                _spnCountries.SetOptions(countryOptions);
            }
            else
            {
                _spnCountries.SetOptions(requestPriceListModel.GetCountries());
            }

            _editPostalCode = view.FindViewById<XactEditText>(Resource.Id.edit_RequestPriceList_Code);
            _editPostalCode.Title = RS.LBL_ADDR_ZIP;

            _editPriceListCode = view.FindViewById<XactEditText>(Resource.Id.edit_RequestPriceList_Name);
            _editPriceListCode.Title = RS.LBL_PL_NAME;
            // Price list codes are typed as upper-case text.
            _editPriceListCode.InputType = InputTypes.ClassText | InputTypes.TextFlagCapCharacters;

            // The field is null only on the first Initialize of an instance; otherwise it holds
            // the spinner's last selection. With no selection yet, region 2 uses Australia and
            // other regions use the stored default country, or RegionUtil.DefaultCountry when that
            // is null.
            if (_selectedCountry == null)
            {
                if (isCAEstimate)
                {
                    _selectedCountry = RS.COUNTRY_AUSTRALIA;
                }
                else
                {
                    _selectedCountry = Preferences.Instance.DefaultCountry ?? RegionUtil.DefaultCountry;
                }
            }

            _spnCountries.SetSelection(_selectedCountry);
            _editPostalCode.Text = _postalCode;
            _editPriceListCode.Text = _priceListCode;

            // Applies field visibility for the initial checkbox state; the checkbox listener only
            // handles later clicks.
            UpdateView(_chkRequestByPriceListCode.Checked);

            AdjustDialogWidth(false);
        }

        /// <summary>
        /// Only one input mode is visible at a time: checked shows just the price list code field,
        /// and unchecked shows the country spinner and the postal code field.
        /// </summary>
        private void UpdateView(bool isByPriceListCode)
        {
            _spnCountries.Visibility = isByPriceListCode ? ViewStates.Gone : ViewStates.Visible;
            _editPostalCode.Visibility = isByPriceListCode ? ViewStates.Gone : ViewStates.Visible;
            _editPriceListCode.Visibility = isByPriceListCode ? ViewStates.Visible : ViewStates.Gone;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The view model comes from the host activity and is needed by OnPositiveButton for
            // the already-downloaded check.
            _priceListViewModel = Activity.GetViewModel<PriceListViewModel>();
        }

        public override void OnPause()
        {
            base.OnPause();
            // Saved here so Initialize can write them back into the fields if it runs again on
            // this instance.
            _postalCode = _editPostalCode.Text;
            _priceListCode = _editPriceListCode.Text;
        }

        public override async void OnPositiveButton()
        {
            // Despite its name, this holds the text of whichever field is active: the price list
            // code when checked, otherwise the postal code. Only that field must be non-empty.
            var postalCode = _chkRequestByPriceListCode.Checked ? _editPriceListCode.Text : _editPostalCode.Text;
            if (!string.IsNullOrEmpty(postalCode))
            {
                if (_listener != null)
                {
                    // Both values are trimmed and sent whatever the mode, and IsByPriceListCode
                    // records which one the user filled in.
                    var data = new RequestPriceListDialogData
                    {
                        IsCheckPoint = _isCheckPoint,
                        IsByPriceListCode = _chkRequestByPriceListCode.Checked,
                        PostalCode = _editPostalCode.Text.Trim(),
                        PriceListCode = _editPriceListCode.Text.Trim()
                    };

                    var country = _spnCountries.GetSelectedItem();
                    // The country comes from the spinner's current item even in price list code
                    // mode, when the spinner is hidden.
                    data.CountryType = Country.GetFromName(country);

                    // A progress dialog under a fixed tag covers the asynchronous check, and both
                    // outcomes dismiss it by that same tag.
                    DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, CheckIfPriceListIsAlreadyDownloadedDialogTag, new TransparentProgressDialog(), true);
                    // If the list is already downloaded, only a short toast appears and the dialog
                    // stays open; otherwise the data goes to the listener.
                    if (await _priceListViewModel.IsPriceListAlreadyDownloaded(data))
                    {
                        DialogFragmentPresenter.DismissAllowingStateLoss(FragmentManager, CheckIfPriceListIsAlreadyDownloadedDialogTag);
                        UiDisplayUtil.MakeCenteredToast(Activity, RS.PRICE_LIST_EXISTS, ToastLength.Short).Show();
                    }
                    else
                    {
                        DialogFragmentPresenter.DismissAllowingStateLoss(FragmentManager, CheckIfPriceListIsAlreadyDownloadedDialogTag);
                        _listener.Finished(this, data);
                    }
                }
            }
            else
            {
                // The empty-input message names the field of the active mode.
                var message = _chkRequestByPriceListCode.Checked ? RS.MSG_MUST_SUPPLY_PRICE_LIST_NAME : RS.MSG_MUST_SUPPLY_POSTAL_CODE;
                UiDisplayUtil.MakeCenteredToast(Activity, message, ToastLength.Long).Show();
            }
        }

        void VelroFenCheckBoxListener.OnClick(XactCheckBox view)
        {
            if (view == _chkRequestByPriceListCode)
            {
                var requestByPriceListCode = _chkRequestByPriceListCode.Checked;
                // Saving the choice makes the next dialog open in the same mode.
                Preferences.Instance.RequestPriceListByName = requestByPriceListCode;
                UpdateView(requestByPriceListCode);
            }
        }

        void VelroFenSpinnerListener.OnItemSelected(XactSpinner view, string value, int position)
        {
            if (view == _spnCountries)
            {
                _selectedCountry = value;
                // Picks upper-case text input or a numeric keyboard according to
                // IsAlphaNumericPostalCodeCountry.
                _editPostalCode.InputType = IsAlphaNumericPostalCodeCountry(value) ? InputTypes.ClassText | InputTypes.TextFlagCapCharacters : InputTypes.ClassNumber;
            }
        }

        /// <summary>
        /// Returns true only for these four countries, matched by their display names from RS.
        /// </summary>
        private static bool IsAlphaNumericPostalCodeCountry(string country)
        {
            return country == RS.COUNTRY_CANADA || country == RS.COUNTRY_UK || country == RS.COUNTRY_NEDERLAND || country == RS.COUNTRY_IRELAND;
        }

        void VelroFenSpinnerListener.OnDeselected(XactSpinner view)
        {
        }
    }

    /// <summary>
    /// Request values passed first to IsPriceListAlreadyDownloaded and then to the listener; both
    /// text fields are trimmed, and CountryType is resolved from the spinner's country name.
    /// </summary>
    public class RequestPriceListDialogData
    {
        public bool IsCheckPoint;
        public bool IsByPriceListCode;
        public string PostalCode;
        public string PriceListCode;
        public CountryType CountryType;
    }
}
