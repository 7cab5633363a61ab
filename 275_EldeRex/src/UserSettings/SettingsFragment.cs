/*
 * Builds the main settings screen from the preferences XML resource and binds each preference to a
 * field. Initial values come from the shared EldeRex Preferences singleton, and items are hidden
 * depending on language, culture, user rights and instance type. User edits arrive in
 * OnPreferenceChange, which writes them back to the singleton and logs them. Clicks arrive in
 * OnPreferenceClick, which opens other screens, dialogs or reset actions. Toolbar title taps are
 * counted while the fragment is started, and the seventh tap reveals two hidden categories. The
 * cloud print entry first requests the ReadContacts permission, and the local broadcast receiver
 * registered between OnAttach and OnDetach opens cloud print settings when the result arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Support.V7.Preferences;
using Android.Support.V4.App;
using Android.OS;
using Android.Content;
using Android.Support.V4.Content;
using Android.App;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Runtime;
using Android.Widget;
using Java.Lang;

using Shared;
using Shared.Res;
using Shared.Logging;
using Shared.Util;
using Shared.Forms;
using Shared.Forms.Database;
using Ixrerio.Data.Forms;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Extensions;
using EldeRex.UserSettings.CloudPrint;
using EldeRex.UserSettings.AvailableOverrides;
using EldeRex.Onboarding;

namespace EldeRex.UserSettings
{
    /// <summary>
    /// OnClick receives toolbar title taps for the hidden menu, and OnReceive receives the
    /// permission result broadcasts that this fragment registers for in OnAttach.
    /// </summary>
    public class SettingsFragment : AbstractPreferenceFragment, View.IOnClickListener, IActionBarTitle, VelroFenBroadcastReceiverListener
    {
        public SettingsFragment() { }

        public const string FragmentTag = "Jalterel.UserSettings.SettingsFragmentTag";
        const string DeviceInfoFragmentTag = "Jalterel.UserSettings.SettingsFragmentTag.DeviceInfoFragmentTag";
        const string ImpressumTag = "Jalterel.UserSettings.SettingsFragmentTag.ImpressumTag";
        const string SyncGlobalDataDialogTag = "Jalterel.UserSettings.SettingsFragmentTag.TransparentProgressDialog";

        /// <summary>
        /// These fields are filled in SetupPreferences and compared by reference in the change and
        /// click callbacks to tell which preference fired.
        /// </summary>
        private CheckBoxPreference _voiceRequest;
        private CheckBoxPreference _gpsPricelist;
        private CheckBoxPreference _catSel;
        private CheckBoxPreference _dateStampImages;
        private CheckBoxPreference _showQuantityNotPrice;
        private Preference _googleCloudPrint;
        private Preference _syncProfiles;
        private Preference _impressum;
        private ListPreference _estimateViewDefault;
        private Preference _advanced;

        /// <summary>
        /// Debug entries live in this category and in _formsHiddenOptions, and both are removed
        /// from the screen until the title has been tapped seven times.
        /// </summary>
        private PreferenceCategory _hiddenOptions;
        private EditTextPreference _baseUrl;
        private Preference _crashApp;
        private Preference _databaseDump;
        private CheckBoxPreference _forceUpgradeLucene;
        private Preference _displayInfo;
        private Preference _availableOverrides;
        private CheckBoxPreference _showAppRatingDialog;
        private Preference _resetFeatureVisitedPreferences;

        /// <summary>
        /// These strings are the stored entry values of the estimate view ListPreference, and
        /// _estimateViews maps each one to the text the user sees.
        /// </summary>
        const string NoDefaultKey = "NoDefault";
        const string SketchViewKey = "SketchView";
        const string ListViewKey = "ListView";
        const int EasterEggClickCount = 7;
        /// <summary>
        /// Sent with the ReadContacts request and checked again in OnReceive, so results for other
        /// requests are ignored.
        /// </summary>
        const int PermissionRequestCode = 120;

        /// <summary>
        /// Reset to zero in SetupPreferences and raised by every title tap in OnClick.
        /// </summary>
        private int _easterEggClickCount;
        private IDictionary<string, string> _estimateViews;
        private PreferenceCategory _formsHiddenOptions;
        private EditTextPreference _compatibilityNumberOverride;
        private Preference _resetCompatibilityNumberOverride;
        private Preference _resetFormTemplateDatabase;

        /// <summary>
        /// This is null when the host context does not implement the interface, which is why
        /// OnActivityCreated uses a null-conditional call.
        /// </summary>
        private IActionBarTitleUpdater _actionBarTitleUpdater;
        /// <summary>
        /// Only set when the context implements IPermissionHost, so without such a host the cloud
        /// print entry does nothing.
        /// </summary>
        private IPermissionGranter _permissionGranter;

        private XactBroadcastReceiver _receiver;


        #region Fragment Lifecycle

        /// <summary> Called during creation of the preference fragment. Sets the preference layout to <code>R.xml.preferences</code> and calls <see cref="SetupPreferences()"/>.</summary>
        /// <param name="savedInstanceState">We don't need this in this fragment since everything is controlled using the Preferences class which handles the preference saving and retrieving.</param>
        /// <param name="rootKey">unused</param>
        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            // This must run before SetupPreferences, because that method and
            // SetupEstimateViewPreference look up preferences loaded from this resource.
            AddPreferencesFromResource(Resource.Xml.preferences);

            SetupPreferences();

            // Without this, OnCreateOptionsMenu would not be called and the menu would not be
            // cleared.
            HasOptionsMenu = true;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            _actionBarTitleUpdater = context as IActionBarTitleUpdater;

            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);
            // The receiver is registered on the activity's local broadcast manager and only for
            // the "PermissionResultAction" action, which OnReceive checks again.
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, new IntentFilter("PermissionResultAction"));

            {
                // The inner block limits host to this check, so a context that is not an
                // IPermissionHost leaves _permissionGranter null.
                var host = context as IPermissionHost;
                if (host != null)
                {
                    _permissionGranter = new XactPermissionGranter();
                    _permissionGranter.AttachPermissionHost(host);
                }
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();

            _permissionGranter = null;

            // Unregisters the same instance created in OnAttach; it must happen before the field
            // is cleared.
            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
            _receiver = null;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            _actionBarTitleUpdater?.UpdateActionBarTitle();
        }

        public override void OnStart()
        {
            base.OnStart();

            // The title listener is attached only while the fragment is started, so taps on the
            // toolbar after OnStop do not count toward the hidden menu.
            SetTitleClickListener(true);

            NavigationLogger.EnteredPage(NavigationPage.Settings);
        }

        public override void OnStop()
        {
            base.OnStop();

            SetTitleClickListener(false);

            NavigationLogger.LeftPage(NavigationPage.Settings);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            menu.Clear(); // This stops this fragment's options from showing in other fragment's menus
        }

        #endregion

        #region Setup Methods

        private void SetupPreferences()
        {
            var preferences = EldeRex.AndroidShared.Preferences.Instance;

            // Rebuilding the preferences starts the tap count again, so the seven taps must happen
            // after the screen is created.
            _easterEggClickCount = 0;

            // Each helper call pairs a key from the string resources with a display title and an
            // initial value, and returns the preference that the callbacks later compare against.
            _voiceRequest = SetupCheckBoxPreference(Resource.String.enableVoiceKey, RS.ENABLE_VOICE, preferences.VoiceEnabled);
            _gpsPricelist = SetupCheckBoxPreference(Resource.String.useGPSPriceListKey, RS.USE_GPS_PRICE_LIST, preferences.UseGPSPriceList);
            _catSel = SetupCheckBoxPreference(Resource.String.showCatSelKey, RS.SHOW_PRICE_LIST_ITEM_CODES, preferences.ShowCatSel);
            _dateStampImages = SetupCheckBoxPreference(Resource.String.dateStampImagesKey, RS.ADD_DATE_ON_IMAGES, preferences.AddDateTimeStampOnImages);
            _showQuantityNotPrice = SetupCheckBoxPreference(Resource.String.showQuantityNotPriceKey, RS.DISPLAY_QUANTITY_V_PRICE, preferences.ShouldShowQuantityInsteadOfPrice);
            _googleCloudPrint = SetupTextPreference(Resource.String.googleCloudPrintKey, RS.LBL_SETTINGS_CLOUDPRINT, null);
            _syncProfiles = SetupTextPreference(Resource.String.syncProfilesKey, RS.PROFILES, null);
            _impressum = SetupTextPreference(Resource.String.impressumKey, RS.IMPRESSUM, null);
            // This sets _estimateViewDefault, which is needed further down when Xact contents
            // instances remove it.
            SetupEstimateViewPreference();
            _advanced = SetupTextPreference(Resource.String.advancedKey, RS.ADVANCED, null);

            _hiddenOptions = SetupPreferenceCategory(Resource.String.hiddenOptionsKey, "Hidden Options");

            _baseUrl = SetupEditTextPreference(Resource.String.baseUrlKey, RS.LBL_URL, preferences.BaseUrl);
            _crashApp = SetupTextPreference(Resource.String.crashAppKey, "Crash App", null);
            _forceUpgradeLucene = SetupCheckBoxPreference(Resource.String.forceUpgradeLuceneKey, "Force Lucene Indices", false);
            _databaseDump = SetupTextPreference(Resource.String.databaseDumpKey, "Database Dump", null);
            _displayInfo = SetupTextPreference(Resource.String.displayInfoKey, "Display Info", null);
            _availableOverrides = SetupTextPreference(Resource.String.availableOverridesKey, "Available Overrides", null);
            _showAppRatingDialog = SetupCheckBoxPreference(Resource.String.showAppRatingDialogKey, "Show 'Do you like our app?' dialog", preferences.ShouldShowAppRatingsDialog);
            _resetFeatureVisitedPreferences = SetupTextPreference(Resource.String.resetFeatureVisitedPreferencesKey, "Reset Feature Visited Preferences", null);

            _formsHiddenOptions = SetupPreferenceCategory(Resource.String.formsHiddenOptionsKey, "Hidden Form Options");

            _resetFormTemplateDatabase = SetupTextPreference(Resource.String.resetFormTemplateDatabase, "Reset Form Template Database", null);
            _compatibilityNumberOverride = SetupEditTextPreference(Resource.String.compatibilityNumberOverrideKey, "Manual Override of Compatibility Number", preferences.FormsCompatibilityNumberOverride.ToString());
            _resetCompatibilityNumberOverride = SetupTextPreference(Resource.String.resetCompatibilityNumberKey, "Reset Compatiblity Number", null);

            // _baseUrl is removed from the screen itself and _databaseDump from the hidden
            // category, so neither appears even after the taps: OnEasterEgg re-adds only the two
            // categories.
            PreferenceScreen.RemovePreference(_baseUrl);
            _hiddenOptions.RemovePreference(_databaseDump);
            PreferenceScreen.RemovePreference(_hiddenOptions); // Hide it until the easter egg happens

            PreferenceScreen.RemovePreference(_formsHiddenOptions);

            // Voice counts as supported only for English culture codes, for example "en-US" yes
            // and "de-DE" no.
            var voiceSupported = IsVoiceSupportedForLanguage();
            // The check is an exact match, so "de-AT" is not treated as the German version.
            var germanVersion = string.Equals(preferences.CultureCode, "de-DE");

            if (!voiceSupported)
            {
                // Both the checkbox and the stored flag are cleared, so a voice setting enabled
                // earlier is switched off once the culture has no voice support.
                _voiceRequest.Checked = false;

                EldeRex.AndroidShared.Preferences.Instance.VoiceEnabled = false;

                PreferenceScreen.RemovePreference(_voiceRequest);
            }

            if (!germanVersion) // It's only for German version
            {
                PreferenceScreen.RemovePreference(_impressum);
            }

            if (!UserRightsUtil.CanRequestDataFromXNet)
            {
                // If you can't request data from Xnet there shouldn't be any price list data for you to use
                _gpsPricelist.Checked = false;
                // The checkbox is also disabled, so the user cannot turn it back on without rights
                // to request data.
                _gpsPricelist.Enabled = false;
            }

            // Xact contents projects never want a default view
            if (EldeRex.AndroidShared.Preferences.Instance.IsXactContentsInstance)
            {
                PreferenceScreen.RemovePreference(_estimateViewDefault);
            }
        }

        /// <summary>
        /// Sets up the default EstimateView preference with the dictionary we use.
        /// </summary>
        void SetupEstimateViewPreference()
        {
            // The dictionary must exist before the entries and the summary below are read from it.
            SetupEstimateViewDictionary();

            _estimateViewDefault = (ListPreference)PreferenceScreen.FindPreference(Resources.GetString(Resource.String.estimateViewDefaultKey));
            _estimateViewDefault.Title = RS.ESTIMATE_VIEW;

            // Entries and entry values are copied from the same dictionary's Values and Keys,
            // which enumerate in matching order, so index i of both arrays describes the same
            // option.
            var entries = new string[_estimateViews.Count];
            _estimateViews.Values.CopyTo(entries, 0);
            _estimateViewDefault.SetEntries(entries);

            var entryValues = new string[_estimateViews.Count];
            _estimateViews.Keys.CopyTo(entryValues, 0);
            _estimateViewDefault.SetEntryValues(entryValues);

            // For example, with no stored default the key stays "NoDefault"; with a stored default
            // of list view it becomes "ListView", and otherwise "SketchView".
            var currentSetting = NoDefaultKey;
            if (EldeRex.AndroidShared.Preferences.Instance.HasDefaultSketchViewPreference)
            {
                currentSetting = EldeRex.AndroidShared.Preferences.Instance.DefaultChosenSketchViewIsListView ? ListViewKey : SketchViewKey;
            }

            // The summary shows the display text for the current key, not the key itself.
            _estimateViewDefault.Summary = _estimateViews[currentSetting];
            _estimateViewDefault.SetDefaultValue(NoDefaultKey);

            _estimateViewDefault.Value = currentSetting;
            // Changes to this list are routed to OnPreferenceChange below.
            _estimateViewDefault.OnPreferenceChangeListener = this;
        }

        /// <summary>
        /// Initializes the dictionary of estimate views.
        /// </summary>
        void SetupEstimateViewDictionary()
        {
            // The keys stay fixed while the display text comes from RS, so changing a key here
            // also changes what is stored as the preference value.
            _estimateViews = new Dictionary<string, string>
            {
                { NoDefaultKey, RS.NO_DEFAULT },
                { SketchViewKey, RS.SKETCH_VIEW },
                { ListViewKey, RS.LIST_VIEW },
            };
        }

        #endregion
        #region Cleanup Methods

        /// <summary>
        /// Changes the settings menu to include Hidden Options. Transparent to user.
        /// </summary>
        private void OnEasterEgg()
        {
            // The categories are added back at the end of the screen; OnClick calls this only when
            // the count equals exactly seven, so they are added once.
            PreferenceScreen.AddPreference(_hiddenOptions);
            PreferenceScreen.AddPreference(_formsHiddenOptions);
        }

        #endregion

        #region Project Methods

        private void ShowDeviceInfo()
        {
            // An existing dialog with the same tag is reused instead of creating a second
            // instance.
            var dialog = (FragmentManager.FindFragmentByTag(DeviceInfoFragmentTag) as DeviceInfoDialogFragment) ?? DeviceInfoDialogFragment.Create();
            dialog.Show(FragmentManager, DeviceInfoFragmentTag);
        }

        private bool IsVoiceSupportedForLanguage()
        {
            // The prefix check is ordinal and case-sensitive, so only culture codes that begin
            // with lowercase "en" count.
            return EldeRex.AndroidShared.Preferences.Instance.CultureCode.StartsWith("en", StringComparison.Ordinal);
        }

        private void SetTitleClickListener(bool addListener)
        {
            // The activity can be null when this runs outside an attached state, and the layout
            // may have no toolbar; in both cases nothing is changed.
            var activity = Activity;
            if (activity == null)
            {
                return;
            }

            var toolbar = activity.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar == null)
            {
                return;
            }

            // Passes this fragment when started and null when stopped.
            toolbar.SetTitleClickListener(addListener ? this : null);
        }

        private void ShowCloudPrintSettingsActivity()
        {
            // Reached only from OnReceive, after a ReadContacts result has arrived.
            var intent = new Intent(Activity, typeof(CloudPrintSettingsActivity));
            StartActivity(intent);
        }

        #endregion

        #region Android Callbacks

        /// <summary>
        /// Returning true accepts the new value; any preference not listed here returns false, so
        /// its change is rejected.
        /// </summary>
        public override bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
        {
            var preferences = EldeRex.AndroidShared.Preferences.Instance;

            if (preference == _baseUrl)
            {
                // newValue is a Java object, so it is cast to string here and to bool for the
                // checkboxes.
                preferences.BaseUrl = (string)newValue;
                _baseUrl.Summary = preferences.BaseUrl;
            }
            else if (preference == _voiceRequest)
            {
                preferences.VoiceEnabled = (bool)newValue;

                SettingsLogger.SettingChanged(Setting.Voice, preferences.VoiceEnabled);
            }
            else if (preference == _gpsPricelist)
            {
                preferences.UseGPSPriceList = (bool)newValue;

                SettingsLogger.SettingChanged(Setting.GpsPricelist, preferences.UseGPSPriceList);
            }
            else if (preference == _catSel)
            {
                preferences.ShowCatSel = (bool)newValue;

                SettingsLogger.SettingChanged(Setting.PricelistItemCodes, preferences.ShowCatSel);
            }
            else if (preference == _dateStampImages)
            {
                preferences.AddDateTimeStampOnImages = (bool)newValue;

                SettingsLogger.SettingChanged(Setting.DateStamps, preferences.AddDateTimeStampOnImages);
            }
            else if (preference == _showQuantityNotPrice)
            {
                preferences.ShouldShowQuantityInsteadOfPrice = (bool)newValue;

                SettingsLogger.SettingChanged(Setting.QuantityOverPrice, preferences.ShouldShowQuantityInsteadOfPrice);
            }
            else if (preference == _estimateViewDefault)
            {
                var valueFromKey = (string)newValue;

                // For example, "ListView" stores a default that is the list view and logs
                // ListView, while "NoDefault" clears the flag and leaves
                // DefaultChosenSketchViewIsListView as it was.
                preferences.HasDefaultSketchViewPreference = valueFromKey != NoDefaultKey;
                if (valueFromKey != NoDefaultKey)
                {
                    var isListView = valueFromKey == ListViewKey;
                    preferences.DefaultChosenSketchViewIsListView = isListView;

                    ProjectLogger.UserSetEstimationModeAsDefault(isListView ? Shared.Logging.EstimationMode.ListView : Shared.Logging.EstimationMode.Sketch);
                }

                // A key missing from _estimateViews would throw here, so entry values must stay in
                // sync with the dictionary keys.
                _estimateViewDefault.Summary = _estimateViews[valueFromKey]; // This sets it to the view rather than the internal key
            }
            else if (preference == _forceUpgradeLucene)
            {
                preferences.ShouldForceUpgradeLucene = (bool) newValue;
            }
            else if (preference == _showAppRatingDialog)
            {
                preferences.ShouldShowAppRatingsDialog = (bool)newValue;
            }
            else if (preference == _compatibilityNumberOverride)
            {
                // This branch returns true even when the text is not a number, so the field keeps
                // the typed text while the stored override stays the same.
                OnCompatibilityNumberOverrideChanged((string) newValue);
            }
            else
            {
                return false;
            }

            return true;
        }

        private void OnCompatibilityNumberOverrideChanged(string newValue)
        {
            int compatibilityNumber;
            // For example, "12" parses to 12, while "abc", an empty string or a value beyond int
            // range fails, and then nothing is stored and the summary is left alone.
            var valueIsNumeric = int.TryParse(newValue, out compatibilityNumber);
            if (valueIsNumeric)
            {
                // The stored preference and the static FormUtils value are set together so that
                // they stay the same.
                EldeRex.AndroidShared.Preferences.Instance.FormsCompatibilityNumberOverride = compatibilityNumber;
                FormUtils.CompatibilityNumberOverride = compatibilityNumber;

                _compatibilityNumberOverride.Summary = compatibilityNumber.ToString();
            }
        }

        public override bool OnPreferenceClick(Preference preference)
        {
            if (preference == _googleCloudPrint)
            {
                // The settings screen does not open here; it opens only when the matching
                // permission result arrives in OnReceive. With no granter, the click does nothing.
                _permissionGranter?.RequestPermission(Android.Manifest.Permission.ReadContacts, PermissionRequestCode);
            }
            else if (preference == _syncProfiles)
            {
                // Profiles and advanced settings both open PreferenceSyncActivity, and the extra
                // names the fragment tag to display.
                var intent = new Intent(Activity, typeof(PreferenceSyncActivity));
                intent.PutExtra("PreferenceSyncActivity.FragmentTagKey", "EldeRex.UserSettings.ProfileSelectionSyncFragment");
                StartActivity(intent);
            }
            else if (preference == _advanced)
            {
                var intent = new Intent(Activity, typeof(PreferenceSyncActivity));
                intent.PutExtra("PreferenceSyncActivity.FragmentTagKey", "AdvancedSettingsFragment");
                StartActivity(intent);
            }
            else if (preference == _databaseDump)
            {
            }
            else if (preference == _displayInfo)
            {
                ShowDeviceInfo();
            }
            else if (preference == _impressum)
            {
                // Uses the IMPRESSUM_MSG text and a single OK button.
                var dialog = XactMessageDialogFragment.CreatePopBack(null, RS.IMPRESSUM_MSG, RS.OK, null, null, null, true);
                dialog.Show(FragmentManager, ImpressumTag);
            }
            else if (preference == _crashApp)
            {
                throw new System.Exception("Crashed the App from settings");
            }
            else if (preference == _availableOverrides)
            {
                StartActivity(new Intent(Activity, typeof(AvailableOverridesActivity)));
            }
            else if (preference == _resetFormTemplateDatabase)
            {
                OnResetDatabaseClicked();
            }
            else if (preference == _resetCompatibilityNumberOverride)
            {
                OnResetCompatibilityNumberClicked();
            }
            else if (preference == _resetFeatureVisitedPreferences)
            {
                ResetFeatureVisitedPreferences();
            }
            else
            {
                return false;
            }

            return true;
        }

        private void OnResetDatabaseClicked()
        {
            var dao = new FormTemplatesDAO();
            // This clears the stored form templates, and the toast says profiles must be synced
            // before forms can be used again.
            dao.ClearDatabase();

            var toast = UiDisplayUtil.MakeCenteredToast(Context, "Templates cleared. Sync profiles to use forms again.", ToastLength.Long);
            toast.Show();
        }

        private void OnResetCompatibilityNumberClicked()
        {
            var preferences = EldeRex.AndroidShared.Preferences.Instance;

            // Both copies of the override are cleared, and the summary then becomes null, which
            // blanks the displayed value.
            preferences.FormsCompatibilityNumberOverride = null;
            FormUtils.CompatibilityNumberOverride = null;

            _compatibilityNumberOverride.Summary = preferences.FormsCompatibilityNumberOverride?.ToString();
        }

        private void ResetFeatureVisitedPreferences()
        {
            // The toast is shown after the clear returns.
            FeatureVisitedPreferences.Instance.Clear();
            var toast = UiDisplayUtil.MakeCenteredToast(Context, "Feature Visited Preferences Reset", ToastLength.Short);
            toast.Show();
        }

        #endregion

        #region Interface Methods

        #region IActionBarTitle
        public string Title
        {
            get { return RS.LBL_SETTINGS; }
        }

        /// <summary>
        /// An empty string is returned because there is no content description for this title.
        /// </summary>
        public string ContentDescription
        {
            get { return string.Empty; }
        }
        #endregion

        #region View.IOnClickListener

        public void OnClick(View view)
        {
            // Counts every title tap while the listener is attached, including taps after the
            // seventh.
            _easterEggClickCount++;
            // Only the exact seventh tap reveals the hidden categories; later taps keep counting
            // without adding them again.
            if (_easterEggClickCount == EasterEggClickCount)
            {
                OnEasterEgg();
            }
        }

        #endregion

        #region VelroFenBroadcastReceiverListener
        public void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == "PermissionResultAction")
            {
                // The results arrive as a parcelable extra named "PermissionResult" in the
                // broadcast intent.
                var results = (XactPermissionResults) intent.GetParcelableExtra("PermissionResult");

                if (results.RequestCode == PermissionRequestCode)
                {
                    // The settings screen opens for each ReadContacts entry in the results, and
                    // the check looks only at the permission name.
                    foreach (var result in results)
                    {
                        if (result.Permission == Android.Manifest.Permission.ReadContacts)
                        {
                            ShowCloudPrintSettingsActivity();
                        }
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
