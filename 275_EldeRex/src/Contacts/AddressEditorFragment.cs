/*
 * Edits one contact address and returns it to its host as JSON in a bundle. OnCreate reads the
 * model, type list, candidates and flags from saved state or, on first creation, from the
 * arguments built by GetBundle. OnResume pushes the model into the views and OnPause pulls the
 * views back into the model, and the country choice drives the field titles, postal mask, state
 * options and street-line visibility. Two side flows replace address fields: a location permission
 * result arrives by local broadcast and starts the view model, whose observers then replace the
 * model, and a "same as" activity result copies another address and locks the inputs. OnSaved
 * validates the model and writes the result bundle.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Shared.Models;
using Shared.Res;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using CountryExtension = Shared.Extensions.CountryExtension;

namespace EldeRex.Contacts
{
    /// <summary>
    /// The fragment acts as its own listener for spinners, clicks, permission broadcasts, save and
    /// cancel, the street "add line" buttons, text view taps and the primary switch, so every
    /// callback below reaches the same _model and views.
    /// </summary>
    public class AddressEditorFragment : Fragment, VelroFenSpinnerListener, Android.Views.View.IOnClickListener, VelroFenBroadcastReceiverListener, ISaveCancelHandler, ICompoundButtonClickListener, VelroFenTextViewListener, CompoundButton.IOnCheckedChangeListener
    {
        /// <summary>
        /// The public keys are shared by GetBundle, OnCreate, OnSaveInstanceState and OnSaved, so
        /// the host reads the saved result under the same names it used for the arguments.
        /// </summary>
        public const string FragmentTag = "AddressEditorFragment";
        public const string DataIdKey = "AddressEditorFragment.DataId";
        public const string AddressTypesKey = "AddressEditorFragment.AddressTypes";
        public const string DefaultAddressTypeKey = "AddressEditorFragment.DefaultAddressType";
        /// <summary>
        /// Holds the address type the model had when GetBundle was called. It is only ever read
        /// back from Arguments, so OnSaved reports the starting type even after the user picks
        /// another one.
        /// </summary>
        public const string OriginalAddressTypeKey = "AddressEditorFragment.CurrentAddressType";
        public const string AddressModelKey = "AddressEditorFragment.AddressModel";
        /// <summary>
        /// OnSaved stores _model.AddressDoc.Type under this key, next to the translated type held
        /// inside the model JSON.
        /// </summary>
        public const string UntranslatedAddressTypeKey = "AddressEditorFragment.UntranslatedAddressType";

        /// <summary>
        /// These keys appear only in this fragment's own arguments and saved state.
        /// </summary>
        private const string ForcePrimaryKey = "AddressEditorFragment.ForcePrimary";
        private const string SameAsCandidatesKey = "AddressEditorFragment.SameAsCandidates";
        private const string GetAddressFromLocationDialogTag = nameof(GetAddressFromLocationDialogTag);
        /// <summary>
        /// The request codes keep the location permission result apart from the "same as" activity
        /// result.
        /// </summary>
        private const int PermissionRequestCode = 101;
        private const int SameAsRequestCode = 102;

        /// <summary>
        /// Street line visibilities are saved as int casts of ViewStates and cast back in
        /// GetVisibilityFromSavedInstanceState.
        /// </summary>
        private const string Street1VisibilityKey = "Street1Visibility";
        private const string Street2VisibilityKey = "Street2Visibility";
        private const string Street3VisibilityKey = "Street3Visibility";

        /// <summary>
        /// This is the working copy of the address being edited. GetAddressFromLocationSuccessful
        /// replaces the whole object, so no other object should keep a reference to it.
        /// </summary>
        private Shared.Models.AddressModel _model;
        private AddressEditorViewModel _viewModel;
        private int _dataId;
        private string _defaultAddressType;
        /// <summary>
        /// An empty list hides the type header, the type spinner and the primary switch, and it
        /// makes GetNextAvailableAddressType return "".
        /// </summary>
        private List<string> _addressTypes = new List<string>();
        private IPermissionGranter _permissionGranter;
        private XactBroadcastReceiver _receiver;
        private TextEditorActionHelper _actionHelper;
        /// <summary>
        /// These are the other addresses the user may link to. If the list has any entry, the "same
        /// as" view is shown.
        /// </summary>
        private List<AddressModel> _sameAsCandidates;
        /// <summary>
        /// When true, the primary switch is shown checked and is disabled, whatever the model says.
        /// </summary>
        private bool _shouldForcePrimary;

        private XactSpinner _spinnerAddressType;
        private XactSpinner _spinnerCountryType;
        private XactSpinner _spinnerState;
        private XactEditTextWithCompoundButton _edittextStreet1;
        private XactEditTextWithCompoundButton _edittextStreet2;
        private XactEditTextWithCompoundButton _edittextStreet3;
        private XactEditText _edittextCity;
        private XactMaskedEditText _edittextPostalCode;
        private Android.Widget.Switch _switchPrimary;
        private View _addressFromLocationView;
        private XactTextView _sameAsView;

        #region Fragment
        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // A permission granter is created only when the context implements IPermissionHost.
            // Otherwise _permissionGranter stays null and the location click does nothing.
            RegisterPermissions(context);
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Saved state wins over Arguments so that edits made before a recreation survive. On
            // first creation the arguments must come from GetBundle, because every key below is
            // read without a null check.
            Bundle savedState = savedInstanceState ?? Arguments;
            _model = new AddressModel(savedState.GetString(AddressModelKey));
            _viewModel = Activity.GetViewModel<AddressEditorViewModel>();
            _addressTypes = savedState.GetStringArrayList(AddressTypesKey).ToList();
            _defaultAddressType = savedState.GetString(DefaultAddressTypeKey);
            _dataId = savedState.GetInt(DataIdKey);
            _sameAsCandidates = savedState.GetStringArrayList(SameAsCandidatesKey)
                                            .Select(json => new AddressModel(json))
                                            .ToList();
            _shouldForcePrimary = savedState.GetBoolean(ForcePrimaryKey);
            _receiver = new XactBroadcastReceiver();

            // The observers are bound to this fragment and removed again in OnDestroy. A location
            // result therefore reaches GetAddressFromLocationSuccessful or
            // GetAddressFromLocationFailed only while this instance exists.
            _viewModel.LocationUpdateSuccessful.Observe(this, GetAddressFromLocationSuccessful);
            _viewModel.LocationUpdateFailed.Observe(this, GetAddressFromLocationFailed);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FragmentAddressEditor, container, false);

            XactSectionHeader typeHeader = view.FindViewById<XactSectionHeader>(Resource.Id.SectionHeader_Type);
            typeHeader.Text = RS.TYPE;

            _spinnerAddressType = view.FindViewById<XactSpinner>(Resource.Id.Spinner_AddressType);
            _spinnerAddressType.SetOptions(_addressTypes);
            // This selection is provisional. UpdateUserInterfaceFromModel selects the type again
            // in OnResume, using the fallback chain.
            _spinnerAddressType.SetSelection(_model.AddressType);
            _spinnerAddressType.Title = RS.LBL_ADDR_TYPE;
            _spinnerAddressType.SetListener(this);

            _switchPrimary = view.FindViewById<Android.Widget.Switch>(Resource.Id.Switch_Primary);
            _switchPrimary.Text = RS.LBL_FIELD_PRIMARY;
            _switchPrimary.SetOnCheckedChangeListener(this);

            // With no address types to offer, the whole type section is hidden instead of showing
            // an empty spinner.
            if (_addressTypes.Count == 0)
            {
                typeHeader.Visibility = ViewStates.Gone;
                _spinnerAddressType.Visibility = ViewStates.Gone;
                _switchPrimary.Visibility = ViewStates.Gone;
            }

            XactSectionHeader addressHeader = view.FindViewById<XactSectionHeader>(Resource.Id.SectionHeader_Address);
            addressHeader.Text = RS.ADDRESS;

            _sameAsView = view.FindViewById<XactTextView>(Resource.Id.SameAsView);
            _sameAsView.SetListener(this);

            _addressFromLocationView = view.FindViewById<View>(Resource.Id.Layout_CurrentLocation);
            _addressFromLocationView.SetOnClickListener(this);
            _addressFromLocationView.FindViewById<TextView>(Resource.Id.CreatePage_NoLossText).Text = RS.USE_CURRENT_LOCATION.ToUpper();

            List<string> countries = new CountryModel().GetAddressCountryNames(RegionUtil.CountryProductType);
            _spinnerCountryType = view.FindViewById<XactSpinner>(Resource.Id.Spinner_CountryType);
            _spinnerCountryType.SetOptions(countries);
            _spinnerCountryType.Title = RS.LBL_ADDR_COUNTRY;
            _spinnerCountryType.SetListener(this);
            // The country is selected here only when restoring. On first creation, OnResume
            // selects it through SetCountrySpinnerSelection, which also sets up the state list and
            // titles for that country.
            if (savedInstanceState != null)
            {
                _spinnerCountryType.SetSelection(CountryModel.GetFullCountryName(_model.CountryType));
            }

            _spinnerState = view.FindViewById<XactSpinner>(Resource.Id.Spinner_State);
            _spinnerState.SetListener(this);

            // All three street fields share one filter array with the same street length limit.
            IInputFilter[] filters = { new InputFilterLengthFilter(Limits.MaxLenContactAddressStreet) };
            _edittextStreet1 = view.FindViewById<XactEditTextWithCompoundButton>(Resource.Id.Edittext_Street);
            _edittextStreet1.Title = RS.STREET1;
            _edittextStreet1.InputFilters = filters;
            _edittextStreet1.SetButtonClickListener(this);
            // Street 1 defaults to visible and streets 2 and 3 to gone. After recreation, the
            // visibilities saved in OnSaveInstanceState are restored, so lines the user opened
            // stay open.
            _edittextStreet1.Visibility = GetVisibilityFromSavedInstanceState(savedInstanceState, Street1VisibilityKey, ViewStates.Visible);

            _edittextStreet2 = view.FindViewById<XactEditTextWithCompoundButton>(Resource.Id.Edittext_Street2);
            _edittextStreet2.Title = RS.STREET2;
            _edittextStreet2.InputFilters = filters;
            _edittextStreet2.SetButtonClickListener(this);
            _edittextStreet2.Visibility = GetVisibilityFromSavedInstanceState(savedInstanceState, Street2VisibilityKey, ViewStates.Gone);

            _edittextStreet3 = view.FindViewById<XactEditTextWithCompoundButton>(Resource.Id.Edittext_Street3);
            _edittextStreet3.Title = RS.STREET3;
            _edittextStreet3.InputFilters = filters;
            _edittextStreet3.SetButtonClickListener(this);
            _edittextStreet3.Visibility = GetVisibilityFromSavedInstanceState(savedInstanceState, Street3VisibilityKey, ViewStates.Gone);

            IInputFilter[] cityFilters = { new InputFilterLengthFilter(Limits.MaxLenContactAddressCity) };
            _edittextCity = view.FindViewById<XactEditText>(Resource.Id.Edittext_City);
            _edittextCity.Title = RS.LBL_ADDR_CITY;
            _edittextCity.InputFilters = cityFilters;

            _edittextPostalCode = view.FindViewById<XactMaskedEditText>(Resource.Id.edittext_postalcode);
            _edittextPostalCode.Title = RS.LBL_FIELD_ZIP;
            // This is the initial mask. UpdateUIByCountry sets it again after every country
            // change.
            _edittextPostalCode.Mask = _model.PostalCodeMask;

            // The helper is disposed in OnDestroy.
            _actionHelper = new TextEditorActionHelper(container);

            return view;
        }
        public override void OnStart()
        {
            base.OnStart();
            // The receiver is registered for permission result broadcasts only between OnStart and
            // OnStop, and the two methods keep each other's calls paired.
            _receiver.SetListener(this);
            IntentFilter filter = new IntentFilter();
            filter.AddAction(XactPermissionResults.PermissionResultAction);
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, filter);
        }
        public override void OnStop()
        {
            base.OnStop();
            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
        }
        public override void OnResume()
        {
            base.OnResume();
            // Model to views on every resume. This also covers the first display and the return
            // from the "same as" activity.
            UpdateUserInterfaceFromModel();
        }
        public override void OnPause()
        {
            base.OnPause();
            // Views to model on every pause, so _model holds the user's edits before the state is
            // saved.
            UpdateAddressModelFromUserInterface();
        }
        public override void OnDetach()
        {
            base.OnDetach();
            // After detaching, location clicks are ignored because of the null-conditional call in
            // OnClick.
            _permissionGranter = null;
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            _actionHelper?.Dispose();
            _viewModel.LocationUpdateSuccessful.RemoveObservers(this);
            _viewModel.LocationUpdateFailed.RemoveObservers(this);
        }
        /// <summary>
        /// Writes the same keys that OnCreate reads, plus the street visibilities that OnCreateView
        /// reads. The original type is not written because it is always read from Arguments.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(DataIdKey, _dataId);
            outState.PutStringArrayList(AddressTypesKey, _addressTypes);
            outState.PutString(DefaultAddressTypeKey, _defaultAddressType);
            outState.PutString(AddressModelKey, _model.ToJsonString());
            outState.PutStringArrayList(SameAsCandidatesKey, _sameAsCandidates.Select(addressModel => addressModel.ToJsonString()).ToList());

            outState.PutInt(Street1VisibilityKey, (int)_edittextStreet1.Visibility);
            outState.PutInt(Street2VisibilityKey, (int)_edittextStreet2.Visibility);
            outState.PutInt(Street3VisibilityKey, (int)_edittextStreet3.Visibility);
            outState.PutBoolean(ForcePrimaryKey, _shouldForcePrimary);
        }
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only an OK result for the "same as" request is handled. A cancelled pick leaves the
            // model as it was.
            if (resultCode == (int)Android.App.Result.Ok && requestCode == SameAsRequestCode)
            {
                HandleSameAsAddressActivityResult(data);
            }
        }
        #endregion

        #region IOnClickListener
        public void OnClick(View v)
        {
            // The location flow first checks for an internet connection. Without one it shows a
            // toast and stops. With one it asks for fine location, and the answer arrives as a
            // broadcast in OnReceive, not as a return value.
            if (v == _addressFromLocationView)
            {
                if (!NetworkConnectionState.Instance.HasInternetConnection)
                {
                    UiDisplayUtil.MakeBottomToast(Context, RS.SERVER_COMMUNICATION_ERROR_NO_INTERNET, ToastLength.Long).Show();
                    return;
                }

                _permissionGranter?.RequestPermission(Android.Manifest.Permission.AccessFineLocation, PermissionRequestCode);
            }
        }
        public void OnItemSelected(XactSpinner view, string value, int position)
        {
            if (view == _spinnerCountryType)
            {
                // The country name is mapped to a CountryType and handled by
                // SetCountrySpinnerSelection, which can clear the postal code and rebuild the
                // dependent fields.
                SetCountrySpinnerSelection(GetCountryType(value));
            }
            else if (view == _spinnerState)
            {
                // The state goes through SetStateCounty rather than a plain assignment, and
                // UpdateAddressModelFromUserInterface uses the same call.
                _model.SetStateCounty(value);
            }
            else if (view == _spinnerAddressType)
            {
                _model.AddressType = value;
            }
        }
        #endregion

        #region VelroFenSpinnerListener
        /// <summary>
        /// Deselecting leaves the model unchanged. The value is read again from the spinners on
        /// pause and save.
        /// </summary>
        public void OnDeselected(XactSpinner view)
        {
        }
        #endregion

        #region static methods
        /// <summary>
        /// Builds the arguments this fragment needs on first creation. The model and the candidates
        /// travel as JSON strings. The model's current type is also stored separately, so that if
        /// the user changes "Home" to "Work", OnSaved still reports "Home" as the original.
        /// </summary>
        public static Bundle GetBundle(int dataId, List<string> addressTypes, string defaultAddressType, AddressModel addressModel, bool forcePrimary, List<AddressModel> sameAsCandidates)
        {
            Bundle args = new Bundle();
            args.PutInt(DataIdKey, dataId);
            args.PutStringArrayList(AddressTypesKey, addressTypes);
            args.PutString(DefaultAddressTypeKey, defaultAddressType);
            args.PutString(AddressModelKey, addressModel.ToJsonString());
            args.PutString(OriginalAddressTypeKey, addressModel.AddressType);
            args.PutBoolean(ForcePrimaryKey, forcePrimary);
            args.PutStringArrayList(SameAsCandidatesKey, sameAsCandidates.Select(addr => addr.ToJsonString()).ToList());
            return args;
        }
        #endregion

        #region Private helper methods

        private void HandleSameAsAddressActivityResult(Intent result)
        {
            // A missing intent or missing extra gives null here, so such a result goes to the else
            // branch.
            string sameAsAddressJson = result?.GetStringExtra(AddressSameAsActivity.SameAsAddressResult);
            if (sameAsAddressJson != null)
            {
                AddressModel sameAsModel = new AddressModel(sameAsAddressJson);
                // Copies the address fields from the chosen address and records that address's
                // type as SameAsType. UpdateUserInterfaceFromModel then disables the address
                // inputs.
                _model.CopyAddressFields(sameAsModel);
                _model.SameAsType = sameAsModel.AddressType;
                UpdateUserInterfaceFromModel();
            }
            else if (!string.IsNullOrEmpty(_model.SameAsType))
            {
                _model.SameAsType = string.Empty;
                UpdateUserInterfaceFromModel();
            }
        }

        /// <summary>
        /// With no saved state the given default is used. Otherwise the int saved under the key is
        /// cast back to ViewStates.
        /// </summary>
        private ViewStates GetVisibilityFromSavedInstanceState(Bundle savedInstanceState, string key, ViewStates defaultVisibility)
        {
            if (savedInstanceState == null)
            {
                return defaultVisibility;
            }

            return (ViewStates)savedInstanceState.GetInt(key);
        }

        /// <summary>
        /// Picks a type the spinner can show, in this order: the requested type, the default, then
        /// the first type in the list. For example, with types ["Home","Work"], "Other" and default
        /// "Work" give "Work", while "Other" and default "Mail" give "Home". With an empty list the
        /// result is "".
        /// </summary>
        private string GetNextAvailableAddressType(string addressType, string defaultAddressType)
        {
            if (_addressTypes.Count == 0)
            {
                return "";
            }

            string nextAvailableAddressType = addressType;
            if (!_addressTypes.Contains(nextAvailableAddressType))
            {
                nextAvailableAddressType = defaultAddressType;
                if (!_addressTypes.Contains(nextAvailableAddressType))
                {
                    nextAvailableAddressType = _addressTypes[0];
                }
            }
            return nextAvailableAddressType;
        }

        /// <summary>
        /// Does nothing until OnCreateView has created the spinner.
        /// </summary>
        private void SetCountrySpinnerSelection(CountryType countryType)
        {
            if (_spinnerCountryType != null)
            {
                // Unknown falls back to the region's default country, both in the spinner and as
                // the value passed on to the model and the UI.
                if (countryType == CountryType.Unknown)
                {
                    CountryModel countryModel = new CountryModel();
                    _spinnerCountryType.SetSelection(countryModel.GetDefaultCountryPosition(RegionUtil.CountryProductType));
                    countryType = countryModel.Country;
                }
                else
                {
                    _spinnerCountryType.SetSelection(CountryExtension.GetDisplayName(countryType));
                }

                // The model is changed and the postal text cleared only when the country really
                // changes. Re-selecting the same country, as UpdateUserInterfaceFromModel does on
                // every resume, keeps the postal code the user typed.
                if (countryType != _model.CountryType)
                {
                    _model.SetCountry(countryType);
                    _edittextPostalCode.Text = null;
                }

                UpdateUIByCountry(countryType);
            }
        }

        /// <summary>
        /// Sets field titles and the postal input type for the region and country. It then rebuilds
        /// the state spinner, street lines and postal field from the model's per-country flags, so
        /// it must run after _model.SetCountry.
        /// </summary>
        private void UpdateUIByCountry(CountryType type)
        {
            if (RegionUtil.IsGlobal)
            {
                if (type == CountryType.Australia || type == CountryType.NewZealand)
                {
                    _edittextCity.Title = RS.SUBURB_TOWN;
                    _spinnerState.Title = RS.TERRITORY;
                }
                else
                {
                    _spinnerState.Title = RS.LBL_ADDR_STATE;
                    _edittextPostalCode.InputType = InputTypes.ClassText;
                }
            }
            else
            {
                if (type == CountryType.USA)
                {
                    _spinnerState.Title = RS.LBL_ADDR_STATE;
                }
                else
                {
                    _spinnerState.Title = RS.LBL_ADDR_PROVINCE;
                    _edittextPostalCode.InputType = InputTypes.ClassText;
                }
            }

            // The mask is read from the model after the country is set, so it matches the new
            // country.
            _edittextPostalCode.Mask = _model.PostalCodeMask;

            //First set the State/County/Territory/Province option
            if (_model.IsStateVisible)
            {
                List<string> stateCounties = _model.GetStateCountyNames();
                // The empty entry is dropped from the names. When no state is chosen, the spinner
                // instead shows an initial deselected prompt.
                stateCounties.Remove(string.Empty);

                if (string.IsNullOrEmpty(_model.StateCounty))
                {
                    _spinnerState.SetOptions(stateCounties, Ixdalor.Helpers.States.SpinnerSelectionState.HasInitialDeselectedOption, RS.SELECT_STATE);
                }
                else
                {
                    _spinnerState.SetOptions(stateCounties);
                    // A stored state is selected by display name. In the global region an
                    // abbreviation is first converted by GetStateCounty.
                    _spinnerState.SetSelection(GetStateCounty(_model));
                }
                _spinnerState.Visibility = ViewStates.Visible;
            }
            else
            {
                _spinnerState.Visibility = ViewStates.Gone;
            }

            // Street lines are updated before the postal field, and only street lines the model
            // allows for the country can become visible.
            UpdateVisibilityForAllStreetViews();

            if (_model.IsPostalVisible)
            {
                _edittextPostalCode.Visibility = ViewStates.Visible;
            }
            else
            {
                _edittextPostalCode.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Outside the global region the stored value is used as the spinner text. In the global
        /// region it is treated as an abbreviation and converted to a name, and the raw value is
        /// kept when the lookup returns null.
        /// </summary>
        private string GetStateCounty(AddressModel model)
        {
            if (!RegionUtil.IsGlobal)
            {
                return model.StateCounty;
            }
            else
            {
                return State.GetStateNameFromAbbrev(model.CountryType, model.StateCounty) ?? model.StateCounty;
            }
        }

        /// <summary>
        /// Street 3 is considered only when street 2 ended up visible, so street 3 never shows
        /// without street 2.
        /// </summary>
        private void UpdateVisibilityForAllStreetViews()
        {
            if (UpdateStreetViewVisibility(_model.IsStreet2Visible, _model.Street2, _edittextStreet2, _edittextStreet1))
            {
                UpdateStreetViewVisibility(_model.IsStreet3Visible, _model.Street3, _edittextStreet3, _edittextStreet2);
            }
        }

        /// <summary>
        /// Returns true only when streetView is left visible. A line the region allows stays
        /// visible if it has text or is already shown, and then the previous line's add button is
        /// hidden. Otherwise the line is hidden and the previous line's add button is shown. For
        /// example, an empty, gone Street2 that is allowed stays gone, shows Street1's button and
        /// returns false. Lines the region does not allow are hidden and the previous button is
        /// left alone.
        /// </summary>
        private bool UpdateStreetViewVisibility(bool isStreetValidForRegion, string streetValue, XactEditTextWithCompoundButton streetView, XactEditTextWithCompoundButton previousStreetView)
        {
            if (isStreetValidForRegion)
            {
                if (!String.IsNullOrEmpty(streetValue) || streetView.Visibility == ViewStates.Visible)
                {
                    streetView.Visibility = ViewStates.Visible;
                    previousStreetView.IsCompoundButtonVisible = false;
                    return true;
                }
                else
                {
                    streetView.Visibility = ViewStates.Gone;
                    previousStreetView.IsCompoundButtonVisible = true;
                }
            }
            else
            {
                streetView.Visibility = ViewStates.Gone;
            }

            return false;
        }

        private void UpdateSameAsView()
        {
            // The text comes from the candidate whose AddressType equals SameAsType. With no match
            // the text is null, and the view stays visible whenever any candidate exists.
            AddressModel sameAsItem = _sameAsCandidates.FirstOrDefault(addressModel => _model.SameAsType == addressModel.AddressType);
            _sameAsView.Visibility = _sameAsCandidates.Any() ? ViewStates.Visible : ViewStates.Gone;
            _sameAsView.Text = sameAsItem?.GetAddressTypeWithPrimaryDisplayString();
        }
        
        private void SetUseCurrentLocationEnabledState(bool isEnabled)
        {
            //Since there is no "disabled" state for a View, we need additional styling
            if (_addressFromLocationView.Enabled != isEnabled)
            {
                _addressFromLocationView.Enabled = isEnabled;

                View arrowView = _addressFromLocationView.FindViewById<ImageView>(Resource.Id.ArrowView);
                var textView = _addressFromLocationView.FindViewById<TextView>(Resource.Id.CreatePage_NoLossText);

                // Disabling multiplies alpha by 0.5 and enabling multiplies it by 2.0, so the two
                // states undo each other, for example 1.0 to 0.5 and back to 1.0. The Enabled
                // check above prevents repeated calls from scaling the alpha again.
                float newAlpha = isEnabled ? 2.0f : 0.5f;

                arrowView.Alpha = arrowView.Alpha * newAlpha;
                textView.Alpha *= newAlpha;
            }
        }

        private void UpdateUserInterfaceFromModel()
        {
            // Country comes first because it rebuilds the state options and street visibility that
            // the lines below then fill in.
            SetCountrySpinnerSelection(_model.CountryType);
            _spinnerAddressType.SetSelection(GetNextAvailableAddressType(_model.AddressType, _defaultAddressType));
            _spinnerState.SetSelection(GetStateCounty(_model));

            _edittextStreet1.Text = _model.Street;
            _edittextStreet2.Text = _model.Street2;
            _edittextStreet3.Text = _model.Street3;
            _edittextCity.Text = _model.City;
            _edittextPostalCode.Text = _model.Postal;

            // The switch shows primary when the model is primary or when primary is forced, and it
            // is locked only when forced.
            _switchPrimary.Checked = _model.IsPrimary || _shouldForcePrimary;

            UpdateSameAsView();
            // A linked "same as" address disables every address input and the current-location
            // row. The type spinner stays editable.
            bool enabled = string.IsNullOrEmpty(_model.SameAsType);
            _spinnerCountryType.Enabled = enabled;
            _spinnerState.Enabled = enabled;
            _edittextStreet1.Enabled = enabled;
            _edittextStreet2.Enabled = enabled;
            _edittextStreet3.Enabled = enabled;
            _edittextCity.Enabled = enabled;
            _edittextPostalCode.Enabled = enabled;
            _switchPrimary.Enabled = !_shouldForcePrimary;
            SetUseCurrentLocationEnabledState(enabled);
        }

        /// <summary>
        /// Null spinner selections become empty strings. Country is not read here, because it is
        /// written to the model as soon as it is selected.
        /// </summary>
        private void UpdateAddressModelFromUserInterface()
        {
            _model.AddressType = _spinnerAddressType.GetSelectedItem() ?? String.Empty;
            _model.SetStateCounty(_spinnerState.GetSelectedItem() ?? String.Empty);
            _model.City = _edittextCity.Text;
            _model.IsPrimary = _switchPrimary.Checked;
            _model.Postal = _edittextPostalCode.Text;
            _model.Street = _edittextStreet1.Text;
            _model.Street2 = _edittextStreet2.Text;
            _model.Street3 = _edittextStreet3.Text;
        }

        /// <summary>
        /// Compares the localized country names offered by the spinner. Any name not listed maps to
        /// Unknown, which SetCountrySpinnerSelection turns into the default country.
        /// </summary>
        private CountryType GetCountryType(string name)
        {
            CountryType type = CountryType.Unknown;
            if (name == RS.COUNTRY_USA) { type = CountryType.USA; }
            else if (name == RS.COUNTRY_CANADA) { type = CountryType.Canada; }
            else if (name == RS.COUNTRY_IRELAND) { type = CountryType.Ireland; }
            else if (name == RS.COUNTRY_UK) { type = CountryType.UK; }
            else if (name == RS.COUNTRY_FRANCE) { type = CountryType.France; }
            else if (name == RS.COUNTRY_NEDERLAND) { type = CountryType.Netherlands; }
            else if (name == RS.COUNTRY_BELGIUM) { type = CountryType.Belgium; }
            else if (name == RS.COUNTRY_AUSTRALIA) { type = CountryType.Australia; }
            else if (name == RS.COUNTRY_BRAZIL) { type = CountryType.Brazil; }
            else if (name == RS.COUNTRY_GERMANY) { type = CountryType.Germany; }
            else if (name == RS.COUNTRY_NEWZEALAND) { type = CountryType.NewZealand; }
            else if (name == RS.COUNTRY_SPAIN) { type = CountryType.Spain; }

            return type;
        }

        /// <summary>
        /// Called from OnAttach, so the granter exists before any click can reach OnClick.
        /// </summary>
        private void RegisterPermissions(Context context)
        {
            if (context is IPermissionHost host)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(host);
            }
        }
        #endregion

        #region VelroFenBroadcastReceiverListener
        public void OnReceive(Context context, Intent intent)
        {
            // Only the permission result action carrying this fragment's request code is handled.
            // Results for other requests are ignored.
            if (intent.Action == XactPermissionResults.PermissionResultAction)
            {
                XactPermissionResults result = (XactPermissionResults)intent.GetParcelableExtra(XactPermissionResults.PermissionResultsKey);
                if (result.RequestCode == PermissionRequestCode)
                {
                    foreach (XactPermissionResult permissionResult in result)
                    {
                        // For each granted fine-location result, a progress dialog is shown and
                        // the view model starts listening. The outcome comes back through the
                        // observers set up in OnCreate, which dismiss the dialog by the same tag.
                        if (permissionResult.Permission == Android.Manifest.Permission.AccessFineLocation && permissionResult.IsPermissionGranted)
                        {
                            XactProgressDialogFragment dialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateBar, RS.RETRIEVING, 0, false);
                            DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, GetAddressFromLocationDialogTag, dialog);
                            _viewModel.StartListeningForLocationUpdate(Context);
                        }
                    }
                }
            }
        }

        private void GetAddressFromLocationSuccessful(string addressJsonString)
        {
            DialogFragmentPresenter.DismissAllowingStateLoss(FragmentManager, GetAddressFromLocationDialogTag);
            // The location result replaces the whole model. Address type and primary state are
            // taken from the current controls, and the views are then refreshed from the new
            // model.
            _model = new AddressModel(addressJsonString)
            {
                AddressType = _spinnerAddressType.GetSelectedItem(),
                IsPrimary = _switchPrimary.Checked
            };
            _model.IsPrimary = _switchPrimary.Checked;
            UpdateUserInterfaceFromModel();
        }

        private void GetAddressFromLocationFailed(string errorMessage)
        {
            // The progress dialog is dismissed on failure as well, and the view model's message is
            // shown as it was received.
            DialogFragmentPresenter.DismissAllowingStateLoss(FragmentManager, GetAddressFromLocationDialogTag);
            Toast.MakeText(Context, errorMessage, ToastLength.Long).Show();
        }
        #endregion

        #region ISaveCancelHandler
        public bool OnSaved(Bundle bundle)
        {
            // The current views are pulled into the model first, so validation sees the user's
            // latest edits even without a pause.
            UpdateAddressModelFromUserInterface();

            // When the model is invalid, a toast shows the reason, the bundle is left untouched
            // and the method returns true. When it is valid, the bundle is filled and the method
            // returns false.
            if (!_model.IsValid(out string errorMessage))
            {
                UiDisplayUtil.MakeCenteredToast(Activity, errorMessage, ToastLength.Short).Show();
                return true;
            }

            bundle.PutString(AddressModelKey, _model.ToJsonString());
            bundle.PutString(UntranslatedAddressTypeKey, _model.AddressDoc.Type);
            bundle.PutInt(DataIdKey, _dataId);
            // The original type is read from Arguments, the bundle built by GetBundle.
            bundle.PutString(OriginalAddressTypeKey, Arguments.GetString(OriginalAddressTypeKey));
            return false;
        }

        /// <summary>
        /// Cancelling changes nothing and always returns false.
        /// </summary>
        public bool OnCancelled()
        {
            return false;
        }
        #endregion

        /// <summary>
        /// The add button on a street line reveals the next line. Street 3's button has no branch.
        /// The visibility pass then moves the add button onto the last visible line.
        /// </summary>
        public void OnCompoundButtonClicked(XactEditTextWithCompoundButton compoundButtonOwner)
        {
            //USER already has some visible address lines. Make the next fields visible
            if (_edittextStreet1 == compoundButtonOwner)
            {
                _edittextStreet2.Visibility = ViewStates.Visible;
            }
            else if (_edittextStreet2 == compoundButtonOwner)
            {
                _edittextStreet3.Visibility = ViewStates.Visible;
            }

            //Update the visibility for the UI
            UpdateVisibilityForAllStreetViews();
        }

        #region Control Event Listeners
        public void OnClick(XactTextView view)
        {
            if (view == _sameAsView)
            {
                // Opens the "same as" picker with the current model and all candidates as JSON.
                // The answer comes back through OnActivityResult under SameAsRequestCode.
                Intent sameAsActivityIntent = new Intent(Context, typeof(AddressSameAsActivity));
                sameAsActivityIntent.PutExtra(AddressSameAsActivity.CurrentAddressJsonKey, _model.ToJsonString());
                sameAsActivityIntent.PutStringArrayListExtra(AddressSameAsActivity.SameAsCandidatesJsonKey, _sameAsCandidates.Select(addressModel => addressModel.ToJsonString()).ToList());
                StartActivityForResult(sameAsActivityIntent, SameAsRequestCode);
            }
        }

        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            // The model follows the switch at once, not only on pause or save.
            _model.IsPrimary = isChecked;
        }
        #endregion
    }
}
