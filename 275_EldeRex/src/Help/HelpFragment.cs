/*
 * Builds the help-and-feedback settings screen and sends taps on its preferences to tips,
 * feedback, the help center, phone support, the license agreement or the privacy policy. The
 * license download is requested from the hosting activity through IHelpFileDownloader. Progress,
 * errors and the response come back through HelpCenterViewModel LiveData, which OnCreate connects
 * to a HelpCenterUtil and OnDestroy disconnects. Phone support takes two steps: a tap requests the
 * call permission, and the result arrives later as a local broadcast that is handled only between
 * OnStart and OnStop. Host interfaces are optional and are checked with as/is casts, so a host
 * that lacks one leaves that feature inactive.
 */
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Support.V4.Content;
using System.Globalization;
using EldeRex.AndroidShared.Services;
using Android.Support.V7.Preferences;
using Shared.Res;
using Shared.Util;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Interfaces;
using Ixrerio.Data.NetworkingModels;
using EldeRex.Feedback;
using EldeRex.AndroidShared.Permissions;
using System;
using EldeRex.AndroidShared.Extensions;
using Shared.Logging;
using Shared.Managers;
using EldeRex.Help.ViewModels;
using EldeRex.Tips;

namespace EldeRex.Help
{
    public class HelpFragment : PreferenceFragmentCompat, Preference.IOnPreferenceClickListener, VelroFenBroadcastReceiverListener, IActionBarTitle
    {
        public const string FragmentTag = "EldeRex.Help.HelpFragment";

        /// <summary>
        /// Lets HandlePhonePermission pick the call-permission result out of all permission
        /// broadcasts.
        /// </summary>
        private const int PermissionRequestCode = 200;
        private XactPermissionGranter _permissionGranter;
        private XactBroadcastReceiver _receiver;
        private Preference _helpCenter;
        private Preference _tips;
        private Preference _feedback;
        private Preference _supportPhoneNumber;
        private Preference _licenseAgreement;
        private Preference _privacyPolicy;
        /// <summary>
        /// Created in OnCreate and set to null in OnDestroy, so it is only usable between those two
        /// callbacks.
        /// </summary>
        private HelpCenterUtil _helpCenterUtil;
        private IActionBarTitleUpdater _actionBarTitleUpdater;
        private IHelpFileDownloader _helpFileDownloader;

        private HelpCenterViewModel _helpCenterViewModel;

        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            AddPreferencesFromResource(Resource.Xml.settings_help);
            HasOptionsMenu = true;
        }

        /// <summary>
        /// Titles are set here, after OnCreatePreferences has loaded the XML; FindPreference would
        /// not find these keys before that.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ((PreferenceGroup)PreferenceScreen.FindPreference(Resources.GetString(Resource.String.help_services_key))).Title = RS.SERVICES;

            _helpCenter = SetupPreference(Resource.String.help_center_key, RS.HELP_CENTER);
            _tips = SetupPreference(Resource.String.tips_key, RS.TIPS);
            _feedback = SetupPreference(Resource.String.feedback_key, RS.FEEDBACK);
            var supportPhoneNumber = ContactHelp.SupportPhone(false);
            _supportPhoneNumber = SetupPreference(Resource.String.support_phone_key, supportPhoneNumber);

            var supportCategory = (PreferenceGroup)PreferenceScreen.FindPreference(Resources.GetString(Resource.String.support_key));
            supportCategory.Title = RS.SUPPORT;

            // With no support number, both the phone entry and its whole category are hidden.
            if (string.IsNullOrEmpty(supportPhoneNumber))
            {
                _supportPhoneNumber.Visible = false;
                supportCategory.Visible = false;
            }

            ((PreferenceGroup)PreferenceScreen.FindPreference(Resources.GetString(Resource.String.legal_key))).Title = RS.LEGAL;

            _licenseAgreement = SetupPreference(Resource.String.license_agreement_key, RS.LICENSE_AGREEMENT);
            _privacyPolicy = SetupPreference(Resource.String.privacy_policy_key, Ixrerio.Data.Res.RS.PRIVACY_POLICY);

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // as returns null when the host lacks an interface, which is why these fields are
            // later used with ?.
            _actionBarTitleUpdater = context as IActionBarTitleUpdater;
            _helpFileDownloader = context as IHelpFileDownloader;

            RegisterPermissions(context);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // The title comes from this fragment's own Title property through IActionBarTitle.
            _actionBarTitleUpdater?.UpdateActionBarTitle();
        }

        public override void OnDetach()
        {
            base.OnDetach();

            _actionBarTitleUpdater = null;
            _permissionGranter = null;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The view model comes from the activity, which is also how
            // HelpCenterUtil.HelpDownloaded gets it to build the file path.
            _helpCenterUtil = new HelpCenterUtil(FragmentManager, Activity);
            _helpCenterViewModel = Activity.GetViewModel<HelpCenterViewModel>();
            _helpCenterViewModel.MakeDownloadProgressDialog.Observe(this, _helpCenterUtil.MakeOrDismissDownloadProgressDialog);
            // Every response is opened as the license agreement, whatever type was posted to
            // HelpType.
            _helpCenterViewModel.HelpFileResponse.Observe(this, LicenseAgreementDownloaded);
            _helpCenterViewModel.RequestedDownloadHelpFile.Observe(this, _helpCenterUtil.DismissAllowingStateLoss);
            _helpCenterViewModel.NetworkTaskException.Observe(this, _helpCenterUtil.ShowNetworkTaskExceptionErrorDialog);
            _helpCenterViewModel.ProgressPercentage.Observe(this, _helpCenterUtil.ProgressHandler);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Each observer registered in OnCreate is removed here before the view model and util
            // references are dropped.
            _helpCenterViewModel.MakeDownloadProgressDialog.RemoveObservers(this);
            _helpCenterViewModel.HelpFileResponse.RemoveObservers(this);
            _helpCenterViewModel.RequestedDownloadHelpFile.RemoveObservers(this);
            _helpCenterViewModel.NetworkTaskException.RemoveObservers(this);
            _helpCenterViewModel.ProgressPercentage.RemoveObservers(this);
            _helpCenterViewModel = null;
            _helpCenterUtil = null;
        }

        public override void OnStart()
        {
            base.OnStart();

            // A new receiver is created on each start, and OnStop unregisters it, so permission
            // results are only handled while the fragment is started.
            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver,
                new IntentFilter("PermissionResultAction"));
            NavigationLogger.EnteredPage(NavigationPage.HelpPage);
        }

        public override void OnStop()
        {
            base.OnStop();

            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
            NavigationLogger.LeftPage(NavigationPage.HelpPage);
        }

        public override void OnPause()
        {
            base.OnPause();
            // The progress dialog is dismissed whenever the screen pauses, so it does not stay
            // open over other screens.
            _helpCenterUtil.MakeOrDismissDownloadProgressDialog(false);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clears any items added by the activity or other fragments, so this screen shows an
            // empty options menu.
            menu.Clear();
        }

        /// <summary>
        /// Returns true for handled taps; the privacy policy and unknown preferences return false,
        /// although the policy link is still opened.
        /// </summary>
        public bool OnPreferenceClick(Preference preference)
        {
            if (preference == _tips)
                LaunchTips();
            else if (preference == _feedback)
                LaunchFeedback();
            else if (preference == _supportPhoneNumber)
                LaunchDialPhone();
            else if (preference == _helpCenter)
                LaunchHelpCenter();
            else if (preference == _licenseAgreement)
                LaunchLicenseAgreement();
            else if (preference == _privacyPolicy)
            {
                // The link is chosen from the current UI culture.
                LaunchUrl(PrivacyPolicyUtil.GetPrivacyPolicyLink(CultureInfo.CurrentUICulture));
                return false;
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Finds a preference declared in the XML by its string-resource key, sets its title,
        /// routes its clicks here and tints its icon.
        /// </summary>
        private Preference SetupPreference(int prefId, string prefTitle)
        {
            var pref = PreferenceScreen.FindPreference(Resources.GetString(prefId));
            pref.Title = prefTitle;
            pref.OnPreferenceClickListener = this;

            var icon = pref.Icon;
            // Mutate gives this preference its own drawable state, so the tint and alpha below
            // don't spread to other users of the same icon resource.
            icon?.Mutate();
            icon?.SetColorFilter(new Color(ContextCompat.GetColor(pref.Context, Resource.Color.hc_blue)), PorterDuff.Mode.SrcIn);
            // An alpha of 216 out of 255 leaves the icon about 85% opaque.
            if (icon != null)
                icon.Alpha = 216;

            return pref;
        }

        private void RegisterPermissions(Context context)
        {
            // Only a host implementing IPermissionHost gets a granter; without one,
            // LaunchDialPhone does nothing.
            if (context is IPermissionHost permissionHost)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(permissionHost);
            }
        }

        /// <summary>
        /// Observer for HelpFileResponse, set up in OnCreate.
        /// </summary>
        private void LicenseAgreementDownloaded(HelpFileResponse response)
        {
            _helpCenterUtil.HelpDownloaded(response, HelpFileDocs.LicenseAgreement);
        }

        private void LaunchHelpCenter()
        {
            var intent = new Intent(Activity, typeof(HelpCenterActivity));
            StartActivity(intent);
        }

        private void LaunchTips()
        {
            var intent = new Intent(Context, typeof(TipsActivity));
            intent.PutExtra("new_update_or_install", false);
            StartActivity(intent);
        }

        private void LaunchFeedback()
        {
            // The shared negative-rating data is replaced with a fresh instance before the
            // feedback screen opens.
            AppRater.negativeRatingData = new NegativeRatingData();
            var intent = new Intent(Activity, typeof(FeedbackActivity));
            intent.PutExtra("ShouldShowSorryText", false);
            StartActivity(intent);
        }

        private void LaunchDialPhone()
        {
            // Devices without telephony ignore the tap entirely.
            if (IntentUtils.HasTelephonyFeature(Context))
            {
                // The outcome does not return here; it arrives as a PermissionResultAction
                // broadcast to OnReceive.
                _permissionGranter?.RequestPermission(Android.Manifest.Permission.CallPhone, PermissionRequestCode);
            }
        }

        private void LaunchLicenseAgreement()
        {
            _helpFileDownloader?.DownloadHelpFile(HelpFileDocs.LicenseAgreement);
        }

        private void LaunchUrl(string url)
        {
            var linkIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            StartActivity(linkIntent);
        }

        public void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == "PermissionResultAction")
            {
                // The results travel as a parcelable extra under the key PermissionResult.
                var permissionResults =
                    (XactPermissionResults) intent.GetParcelableExtra("PermissionResult");
                HandlePhonePermission(permissionResults);
            }
        }

        private void HandlePhonePermission(XactPermissionResults permissionResults)
        {
            // Results carrying any other request code are ignored.
            if (permissionResults.RequestCode == PermissionRequestCode)
            {
                foreach (var permissionResult in permissionResults)
                {
                    // The number is read again for each result; a call starts only when the result
                    // is for CallPhone, the permission was granted and the number is not empty.
                    var phoneNumber = ContactHelp.SupportPhone(false);
                    if (permissionResult.Permission == Android.Manifest.Permission.CallPhone &&
                        !string.IsNullOrEmpty(phoneNumber) && permissionResult.IsPermissionGranted)
                    {
                        IntentUtils.PhoneCall(Context, phoneNumber);
                    }
                }
            }
        }

        public string Title => RS.HELP_AND_FEEDBACK;

        /// <summary>
        /// An empty string means no content description is supplied for the title.
        /// </summary>
        public string ContentDescription => string.Empty;
    }
}
