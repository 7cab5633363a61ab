/*
 * Shows the help center as a preference list whose items open service center pages, download a
 * getting-started document, open a help URL or open the online training center. Preferences load
 * from XML, get localized titles and tinted icons, and route clicks back to this fragment. Work is
 * delegated to a HelpCenterViewModel obtained from the activity. The fragment observes its live
 * values (loading flag, URL, download progress, downloaded file, errors, help type) and reacts
 * with dialogs or started activities, and HelpCenterUtil handles the download dialogs. Observers
 * added in OnCreate are removed in OnDestroy.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Preferences;
using Android.Widget;
using Shared.Networking.Api;
using Shared.Res;
using Shared.Util;
using Ixrerio.Data.NetworkingModels;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Help.ViewModels;

namespace EldeRex.Help
{
    public class HelpCenterFragment : PreferenceFragmentCompat, Preference.IOnPreferenceClickListener
    {
        public const string FragmentTag = "EldeRex.Help.HelpCenterFragment";
        protected const string MessageDialogTag = "EldeRex.Help.HelpCenterFragment.MessageDialog";
        /// <summary>
        /// Lookup tag that lets ShowOrEndLoadingDialog find an existing loading dialog instead of
        /// showing a second one.
        /// </summary>
        public const string LoadingDialogTag = "LoadingDialog";
        /// <summary>
        /// Looked up in OnResume so a recreated no-PDF-viewer dialog gets its positive-button
        /// handler back.
        /// </summary>
        private const string NoPDFViewerDialogTag = "EldeRex.Help.HelpCenterFragment.NoPdfViewerDialog";

        private Preference _eServiceCenterCategory;
        private Preference _liveChat;
        private Preference _askAQuestion;
        private Preference _answerCenter;
        private Preference _supportHistory;
        private Preference _gettingStarted;
        private Preference _jalterelHelp;
        private Preference _onlineTrainingCenter;
        /// <summary>
        /// Built in OnCreate from this fragment's manager and activity, and set to null in
        /// OnDestroy.
        /// </summary>
        private HelpCenterUtil _helpCenterUtil;
        private HelpCenterViewModel _helpCenterViewModel;

        /// <summary>
        /// Last value pushed through the view model's HelpType; it is sent along with each
        /// downloaded file response.
        /// </summary>
        private HelpFileDocs _helpType;

        /// <summary>
        /// Order matters: SetupPreferenceItems fills the fields that
        /// HideEServiceAndOctaTrainingIfNecessary reads.
        /// </summary>
        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            AddPreferencesFromResource(Resource.Xml.helpcenter);
            SetupPreferenceCategories();
            SetupPreferenceItems();
            HideEServiceAndOctaTrainingIfNecessary();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _helpCenterUtil = new HelpCenterUtil(FragmentManager, Activity);

            // Each observer uses this fragment as lifecycle owner, so callbacks follow the
            // fragment's lifecycle.
            _helpCenterViewModel = Activity.GetViewModel<HelpCenterViewModel>();
            _helpCenterViewModel.IsLoading.Observe(this, ShowOrEndLoadingDialog);
            _helpCenterViewModel.Url.Observe(this, OpenURL);
            _helpCenterViewModel.MakeDownloadProgressDialog.Observe(this, _helpCenterUtil.MakeOrDismissDownloadProgressDialog);
            _helpCenterViewModel.HelpFileResponse.Observe(this, HelpDownloaded);
            _helpCenterViewModel.RequestedDownloadHelpFile.Observe(this, _helpCenterUtil.DismissAllowingStateLoss);
            _helpCenterViewModel.NetworkTaskException.Observe(this, _helpCenterUtil.ShowNetworkTaskExceptionErrorDialog);
            _helpCenterViewModel.HelpType.Observe(this, SetHelpType);
            _helpCenterViewModel.ProgressPercentage.Observe(this, _helpCenterUtil.ProgressHandler);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Mirrors every Observe call in OnCreate, one for one.
            _helpCenterViewModel.IsLoading.RemoveObservers(this);
            _helpCenterViewModel.Url.RemoveObservers(this);
            _helpCenterViewModel.MakeDownloadProgressDialog.RemoveObservers(this);
            _helpCenterViewModel.HelpFileResponse.RemoveObservers(this);
            _helpCenterViewModel.RequestedDownloadHelpFile.RemoveObservers(this);
            _helpCenterViewModel.NetworkTaskException.RemoveObservers(this);
            _helpCenterViewModel.HelpType.RemoveObservers(this);
            _helpCenterViewModel.ProgressPercentage.RemoveObservers(this);

            _helpCenterViewModel = null;
            _helpCenterUtil = null;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Restores the download progress dialog that OnPause dismissed.
            _helpCenterUtil.UpdateProgressDialogIfNeeded();

            if (FragmentManager.FindFragmentByTag(NoPDFViewerDialogTag) is XactMessageDialogFragment noPdfViewerDialog)
            {
                // A dialog restored by the fragment manager is a new instance without the lambda,
                // so the handler is assigned again here.
                noPdfViewerDialog.OnPositiveButton = _ => HandleDownloadPdfViewer();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            // Passing false dismisses the download progress dialog while the fragment is paused.
            _helpCenterUtil.MakeOrDismissDownloadProgressDialog(false);
        }

        private void ShowOrEndLoadingDialog(bool isLoading)
        {
            if (isLoading)
            {
                // Skips showing when a loading dialog already exists, so repeated true values do
                // not stack dialogs.
                if (!(FragmentManager.FindFragmentByTag(LoadingDialogTag) is XactProgressDialogFragment))
                {
                    XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateBar, null).Show(FragmentManager, LoadingDialogTag);
                }
            }
            else
            {
                (FragmentManager.FindFragmentByTag(LoadingDialogTag) as XactProgressDialogFragment)?.Dismiss();
            }
        }

        private void OpenURL(string url)
        {
            // Null or empty URLs are ignored, and only a non-empty value starts a view intent.
            if (!string.IsNullOrEmpty(url))
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                StartActivity(intent);
            }
        }

        public void OpenJalterelHelp()
        {
            OpenURL(ContactHelp.JalterelHelpURL);
        }

        private void HandleDownloadPdfViewer()
        {
            // Tries the Play Store market scheme first. If no activity can handle it (query count
            // 0), it opens the web store page instead.
            Intent downloadAdobeReaderIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=com.adobe.reader"));
            if (Activity.PackageManager.QueryIntentActivities(downloadAdobeReaderIntent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly).Count == 0)
            {
                Intent adobeReaderViaBrowserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.adobe.reader"));
                Activity.StartActivity(adobeReaderViaBrowserIntent);
            }
            else
            {
                Activity.StartActivity(downloadAdobeReaderIntent);
            }
        }

        private void SetHelpType(HelpFileDocs helpType)
        {
            _helpType = helpType;
        }

        /// <summary>
        /// Pairs the response with the most recently observed help type.
        /// </summary>
        private void HelpDownloaded(HelpFileResponse response)
        {
            _helpCenterUtil.HelpDownloaded(response, _helpType);
        }

        private void SetupPreferenceCategories()
        {
            SetupPreferenceCategory(Resources.GetString(Resource.String.eServiceCenter), RS.E_SERVICE_CENTER);
            SetupPreferenceCategory(Resources.GetString(Resource.String.helpDocumentation), RS.HELP_DOCUMENTATION);
        }

        private void SetupPreferenceCategory(string tag, string name)
        {
            // The resource string is the preference key in the XML, and the title is replaced with
            // the localized name.
            PreferenceScreen.FindPreference(tag).Title = name;
        }

        private void SetupPreferenceItems()
        {
            _eServiceCenterCategory = PreferenceScreen.FindPreference(Resources.GetString(Resource.String.eServiceCenter));
            _liveChat = SetupPreference(Resources.GetString(Resource.String.liveChat), RS.LIVE_CHAT, Resource.Drawable.ic_help_live_chat_md);
            _askAQuestion = SetupPreference(Resources.GetString(Resource.String.askAQuestion), RS.ASK_A_QUESTION, Resource.Drawable.ic_help_ask_a_question_md);
            _answerCenter = SetupPreference(Resources.GetString(Resource.String.answerCenter), RS.ANSWER_CENTER, Resource.Drawable.ic_help_answer_center_md);
            _supportHistory = SetupPreference(Resources.GetString(Resource.String.supportHistory), RS.SUPPORT_HISTORY, Resource.Drawable.ic_help_support_history_md);
            _gettingStarted = SetupPreference(Resources.GetString(Resource.String.gettingStarted), RS.GETTING_STARTED, Resource.Drawable.ic_help_getting_started_md);
            _jalterelHelp = SetupPreference(Resources.GetString(Resource.String.jalterelHelp), RS.JALTEREL_HELP, Resource.Drawable.ic_help_previous_release_notes_md);
            _onlineTrainingCenter = SetupPreference(Resources.GetString(Resource.String.onlineTrainingCenter), RS.ONLINE_TRAINING_CENTER, Resource.Drawable.ic_help_onlin_training_center_md);
        }

        /// <summary>
        /// Looks up a preference, titles it, makes this fragment its click listener and tints its
        /// icon.
        /// </summary>
        private Preference SetupPreference(string tag, string name, int imageResource)
        {
            var orangeColor = new Color(ContextCompat.GetColor(Context, Resource.Color.secondary_brand_color_one));
            // 0.85 * 255 = 216.75, truncated to 216.
            int imageAlpha = (int)(0.85 * 255);

            Preference preference = PreferenceScreen.FindPreference(tag);
            preference.Title = name;
            preference.OnPreferenceClickListener = this;
            preference.SetIcon(imageResource);
            // SrcIn replaces the icon's colors with the brand color but keeps its shape.
            preference.Icon.SetColorFilter(orangeColor, PorterDuff.Mode.SrcIn);
            preference.Icon.Alpha = imageAlpha;

            return preference;
        }

        private void HideEServiceAndOctaTrainingIfNecessary()
        {
            // Hides the eService category, its four items and the training center. Getting started
            // and the help link stay visible.
            if (ContactHelp.EServiceCenterAndOctaTrainingAreNotSupported)
            {
                _eServiceCenterCategory.Visible = false;
                _liveChat.Visible = false;
                _askAQuestion.Visible = false;
                _answerCenter.Visible = false;
                _supportHistory.Visible = false;
                _onlineTrainingCenter.Visible = false;
            }
        }

        public bool OnPreferenceClick(Preference preference)
        {
            // The eService check runs first, and the documentation check runs only if it returns
            // false. Items that match neither, such as categories, return false.
            return HandleEServiceLinks(preference) || HandleHelpDocumentationLinks(preference);
        }

        private bool HandleEServiceLinks(Preference preference)
        {
            // Stays null for any preference that is not one of the four eService items.
            SeamlessLoginPage? eServiceCenterPage = null;
            if (preference == _liveChat)
            {
                eServiceCenterPage = SeamlessLoginPage.Chat;
            }
            else if (preference == _answerCenter)
            {
                eServiceCenterPage = SeamlessLoginPage.AnswerCenter;
            }
            else if (preference == _askAQuestion)
            {
                eServiceCenterPage = SeamlessLoginPage.AskAQuestion;
            }
            else if (preference == _supportHistory)
            {
                eServiceCenterPage = SeamlessLoginPage.SupportHistory;
            }

            if (eServiceCenterPage.HasValue)
            {
                // Only shows a toast when offline; the request below still goes ahead.
                CheckNetworkState();
                // Not awaited. Results come back through the observed URL, loading and error
                // values.
                _helpCenterViewModel.OpenEServiceCenterPageAsync(eServiceCenterPage.Value);
                return true;
            }

            return false;
        }

        private bool HandleHelpDocumentationLinks(Preference preference)
        {
            if (preference == _gettingStarted)
            {
                // The file response arrives through the HelpFileResponse observer, which calls
                // HelpDownloaded. This path has no network check.
                _helpCenterViewModel.DownloadHelpFileAsync(HelpFileDocs.StartupHelpDoc);
                return true;
            }

            if (preference == _jalterelHelp)
            {
                OpenJalterelHelp();
                return true;
            }

            if (preference == _onlineTrainingCenter)
            {
                CheckNetworkState();
                _helpCenterViewModel.OpenOnlineTrainingCenter();
                return true;
            }

            return false;
        }

        private void CheckNetworkState()
        {
            // Warns only and does not block the caller.
            if (!NetworkConnectionState.Instance.IsNetworkAvailable)
            {
                UiDisplayUtil.MakeBottomToast(Context, RS.ERROR_NO_NETWORK, ToastLength.Long).Show();
            }
        }
    }
}
