/*
 * Collects a name, an email and feedback text and sends them as a negative rating, with the name
 * and email prefilled from the arguments set by Create. Pressing the send menu item first runs
 * ShowFeedbackConfirmation, which checks connectivity, sets the noConnection flag and shows a
 * toast for the first invalid field. CanCreateRatingData then copies the fields into the shared
 * AppRater.negativeRatingData and, only if they are valid and noConnection is false, SendFeedback
 * posts it and either closes the activity or handles the network error.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using System;
using Shared.Res;
using Android.Views;
using Shared.Networking.Errors;
using Android.Support.Design.Widget;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Required;
using Shared.Logging;
using Shared.IoC;

namespace EldeRex.Feedback
{
    public class FeedbackFragment : Fragment
    {
        public const string FragmentTag = "EldeRex.Feedback.FeedbackFragment";
        public const string ShouldShowSorryTextKey = "ShouldShowSorryText";
        public const string DefaultNameKey = "DefaultName";
        public const string DefaultEmailKey = "DefaultEmail";
        private const string NoConnectionMessageDlgTag = "NoConnectionMessageDlgTag";


        private EditText _edittextName;
        private EditText _edittextEmail;
        private EditText _edittextFeedback;
        private RequiredViewManager requiredViewManager;
        /// <summary>
        /// Written by ShowFeedbackConfirmation and read by CanCreateRatingData, so the confirmation
        /// must run first on each send.
        /// </summary>
        private bool noConnection;

        /// <summary>
        /// Values travel in Arguments rather than constructor parameters so Android can recreate
        /// the fragment with the same values.
        /// </summary>
        public static FeedbackFragment Create(bool shouldShowSorryText, string defaultName, string defaultEmail)
        {
            var feedbackFragment = new FeedbackFragment();
            var args = new Bundle();
            args.PutBoolean(ShouldShowSorryTextKey, shouldShowSorryText);
            args.PutString(DefaultNameKey, defaultName);
            args.PutString(DefaultEmailKey, defaultEmail);
            feedbackFragment.Arguments = args;

            return feedbackFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.feedback_fragment, container, false);

            var sorryText = view.FindViewById<TextView>(Resource.Id.feedback_fragment_edittext_sorry_messgae);
            sorryText.Text = RS.FEEDBACK_HEADER;
            // A missing key defaults to visible, matching the activity's default.
            sorryText.Visibility = Arguments.GetBoolean(ShouldShowSorryTextKey, true) ? ViewStates.Visible : ViewStates.Gone;

            view.FindViewById<TextInputLayout>(Resource.Id.feedback_fragment_name_layout).Hint = RS.NAME;
            _edittextName = view.FindViewById<EditText>(Resource.Id.feedback_fragment_edittext_email);
            _edittextName.Text = Arguments.GetString(DefaultNameKey);

            view.FindViewById<TextInputLayout>(Resource.Id.feedback_fragment_email_layout).Hint = RS.HINT_EMAIL;
            _edittextEmail = view.FindViewById<EditText>(Resource.Id.feedback_fragment_edittext_address);
            _edittextEmail.Text = Arguments.GetString(DefaultEmailKey);

            view.FindViewById<TextInputLayout>(Resource.Id.feedback_fragment_feedback_layout).Hint = RS.FEEDBACK;
            _edittextFeedback = view.FindViewById<EditText>(Resource.Id.feedback_fragment_edittext_mail_box);

            // Makes OnCreateOptionsMenu add the send action to the toolbar.
            HasOptionsMenu = true;
            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.action_feedback_sendfeedback, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_feedback_sendfeedback_item)
            {
                // Runs before the check below because it updates noConnection, which
                // CanCreateRatingData reads.
                ShowFeedbackConfirmation(_edittextName.Text, _edittextEmail.Text, _edittextFeedback.Text);
                if (CanCreateRatingData())
                {
                    // SendFeedback handles its own errors, and the menu handler returns true
                    // without waiting for the send to finish.
                    SendFeedback();
                }
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private bool CanCreateRatingData()
        {
            // Fills the static rating object that AppRater.SendNegativeRating sends, so the fields
            // are copied into it even when validation then fails.
            var negativeRatingData = AppRater.negativeRatingData;
            negativeRatingData.Name = _edittextName.Text;
            negativeRatingData.EmailAddress = _edittextEmail.Text;
            negativeRatingData.Feedback = _edittextFeedback.Text;
            negativeRatingData.SentNegativeFeedback = true;

            // Example: a non-empty name and feedback, a valid email and noConnection false give
            // true; any empty field, a bad email or a lost connection gives false.
            return !string.IsNullOrEmpty(negativeRatingData.Name)
                && !string.IsNullOrEmpty(negativeRatingData.Feedback)
                && IsEmailValid(negativeRatingData.EmailAddress)
                && !noConnection;
        }

        /// <summary>
        /// A permission-denied error logs the user out and sends them to login; other network
        /// errors are shown to the user and the screen stays open.
        /// </summary>
        private async System.Threading.Tasks.Task SendFeedback()
        {
            try
            {
                await AppRater.SendNegativeRating();
            }
            catch (NetworkTaskException networkException)
            {
                // Activity is checked because the fragment may have been detached while the
                // request was pending.
                if (networkException.Error == NetworkTaskException.ErrorType.NotAuthorized &&
                    Activity != null)
                {
                    Preferences.Instance.IsLoggedIn = false;

                    UiDisplayUtil.MakeCenteredToast(Activity, RS.LOGIN_REQUIRED, ToastLength.Short).Show();

                    StartActivity(new Intent(Activity, typeof(Login.LoginWizardActivity)));
                    return;
                }

                if (Activity != null)
                {
                    UiDisplayUtil.MakeCenteredToast(Activity, RS.ERROR_NO_NETWORK, ToastLength.Short).Show();
                }
                return;
            }
            catch (Exception e)
            {
                // Any other exception is logged as unhandled, and the method then goes on to the
                // finish check below.
                var crashlogger = IoCContainer.Instance.Resolve<IMobileLogger>();
                crashlogger.Log(MessageLevel.Error, MessageSensitivity.NonSensitive, e.ToString());
                crashlogger.LogException(ExceptionLevel.Unhandled, e);
            }

            // The fields are read again after the await, and the activity closes only when they
            // are still valid at that point.
            if (!string.IsNullOrEmpty(_edittextName.Text) &&
                IsEmailValid(_edittextEmail.Text) &&
                !string.IsNullOrEmpty(_edittextFeedback.Text))
            {
                // Null-conditional because the fragment may have been detached during the await.
                Activity?.Finish();
            }
        }

        /// <summary>
        /// Shows one message: the no-connection warning, or the first failing check in the order
        /// name, email, feedback, or FEEDBACK_RECORDED when all pass. Nothing is returned; callers
        /// learn about connectivity only through noConnection.
        /// </summary>
        private void ShowFeedbackConfirmation(string name, string email, string feedback)
        {
            // With no internet a warning dialog is shown and noConnection blocks the send.
            if (NetworkConnectionState.Instance.HasDataConnection == NetworkConnectionState.ConnectionFailure.NoInternet)
            {
                XactMessageDialogFragment.CreateDismissing(RS.WARNING, RS.ERROR_NO_NETWORK, RS.OK, null, null).Show(FragmentManager, NoConnectionMessageDlgTag);
                noConnection = true;
                // Don't allow to move forward
                return;
            }
            else
            {
                if (NetworkConnectionState.Instance.WifiBypassNeeded())
                {
                    // When a Wi-Fi bypass is needed the prompt is shown and noConnection keeps its
                    // previous value, so the field toasts below run only if it was already false.
                    NetworkConnectionState.Instance.PromptForWifiBypass(FragmentManager, requiredViewManager.OnCheckBypassWifiHandler, null);
                }
                else
                {
                    noConnection = false;
                }
            }

            if (!noConnection)
            {
                if (string.IsNullOrEmpty(name))
                {
                    UiDisplayUtil.MakeCenteredToast(Activity, RS.NAME_REQUIRED, ToastLength.Short).Show();
                    return;
                }
                else if (!IsEmailValid(email))
                {
                    UiDisplayUtil.MakeCenteredToast(Activity, RS.INVALID_EMAIL, ToastLength.Short).Show();
                    return;
                }
                else if (string.IsNullOrEmpty(feedback))
                {
                    UiDisplayUtil.MakeCenteredToast(Activity, RS.FEEDBACK_REQUIRED, ToastLength.Short).Show();
                    return;
                }

                // This toast appears before the request is sent, not after it succeeds.
                UiDisplayUtil.MakeCenteredToast(Activity, RS.FEEDBACK_RECORDED, ToastLength.Short).Show();
            }
        }


        private bool IsEmailValid(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            // Null and empty are rejected here so the format check only sees non-empty text.
            return Core.Sys.EmailFormatting.ValidateEmail(email);
        }
    }
}
